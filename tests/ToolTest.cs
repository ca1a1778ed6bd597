/*
 * Abstract xUnit base class giving each test a fresh tool interface and its own temporary folder,
 * plus helpers that build projects, capture console output and check refused calls. Because Output
 * swaps the process-wide Console.Out, tests run one at a time, as the assembly attribute sets.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalleRex.FA.PLC.Tests {

	/// <summary>
	/// Each test gets the interface from the factory and a folder of its own; Destroy ends both.
	/// </summary>
	public abstract class ToolTest : IDisposable {
		protected readonly IGXW3OpenIFManaged Tool = GXW3OpenIFManagedFactory.Instance.Create();
		protected readonly string Folder = Directory.CreateTempSubdirectory("gxw3").FullName;
		/// <summary>
		/// Receives the error code from each tool call through ref; Refused reads the most recent
		/// value.
		/// </summary>
		protected int Code;

		protected string PathOf(string name) => Path.Combine(Folder, name);

		protected byte[] NewProject(string name = "Demo.prj") {
			var callID = new byte[32];
			// callID goes in by ref as 32 zero bytes; the returned array is what later calls such
			// as ImportProjectXml take.
			Assert.Equal(0, Tool.CreateNewProject(PathOf(name), "Demo", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R04, (uint)Language.Ladder, 0, 0, ref callID, ref Code));
			return callID;
		}

		/// <summary>
		/// A program with an SFC action and an instance of the FB, the FB, an SDT and a global label list.
		/// </summary>
		protected byte[] SampleProject(string name = "Demo.prj") {
			byte[] callID = NewProject(name);
			int errors = 0;
			File.WriteAllText(PathOf("sample.xml"), "<Project><Object Type='1' Name='MAIN' Body='LD x OUT y'><Label Name='x' Class='Var' DataType='BOOL' Assignment='M0'/>"
				+ "<Label Name='m1' Class='Var' DataType='Motor'/><Action Name='A1'>SET y</Action></Object><Object Type='32' Name='Motor' Body='LD run'/>"
				+ "<Object Type='4096' Name='Recipe'><Label Name='speed' Class='Var' DataType='INT'/></Object><Object Type='2048' Name='Globals'>"
				+ "<Label Name='y' Class='VarGlobal' DataType='BOOL' Assignment='Y0'/><Label Name='c' Class='VarGlobalConstant' DataType='INT' Assignment='M0'/></Object></Project>");
			// Skip mode and an empty fourth string argument; errors is passed by ref but not
			// checked here.
			Assert.Equal(0, Tool.ImportProjectXml(callID, PathOf("sample.xml"), 0, (int)ImportMode.Skip, "", ref errors, ref Code));
			return callID;
		}

		/// <summary>
		/// Captures whatever call writes to Console.Out, then restores the previous writer.
		/// </summary>
		protected static string Output(Action call) {
			TextWriter standard = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			call();
			Console.SetOut(standard);
			return writer.ToString();
		}

		/// <summary>
		/// A refusal means the call returned ErrorCodes.Failed, with the specific reason left in
		/// Code.
		/// </summary>
		protected void Refused(int result, ErrorCodes cause) {
			Assert.Equal((int)ErrorCodes.Failed, result);
			Assert.Equal(cause, (ErrorCodes)Code);
		}

		public void Dispose() {
			GXW3OpenIFManagedFactory.Instance.Destroy();
			Directory.Delete(Folder, true);
		}
	}
}
