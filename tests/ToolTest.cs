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
		protected int Code;

		protected string PathOf(string name) => Path.Combine(Folder, name);

		protected byte[] NewProject(string name = "Demo.prj") {
			var callID = new byte[32];
			Assert.Equal(0, Tool.CreateNewProject(PathOf(name), "Demo", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R04, (uint)Language.Ladder, 0, 0, ref callID, ref Code));
			return callID;
		}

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
