/*
 * Checks the tool's display, password-dialog and online calls. Display calls are judged by the
 * text that Output returns for them. The dialog calls read user name and password pairs from
 * standard input, which the test replaces. The simulated PLC runs only after a build, and an
 * upload from it restores deleted program objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GalleRex.FA.PLC.Tests {

	public class OnlineTests : ToolTest {

		[Fact]
		public void WindowsWriteWhatTheyShow() {
			byte[] callID = SampleProject();
			bool readOnly = false;
			Assert.Contains("SET y", Output(() => Tool.ShowSFCActionBody(callID, "MAIN", "A1", "", ref Code)));
			Refused(Tool.ShowPOULabelList(callID, "MAIN", "z", ref Code), ErrorCodes.LabelNotFound);
			Tool.SaveProject(callID, ref Code);
			Tool.DeleteProjectViewObject(callID, "Recipe", 0, ref Code);
			// Recipe was saved and then deleted, so verifying against the saved file is expected
			// to report exactly that one difference.
			Assert.Equal("Recipe differs", Output(() => Tool.ShowVerifyProjectDialog(callID, PathOf("Demo.prj"), ref Code)).Trim());
			Tool.CloseProject(callID, 0, ref Code);
			Tool.OpenProject(PathOf("Demo.prj"), 0, (int)OpenInterfaceMode.Hide, ref callID, ref readOnly, ref Code);
			Refused(Tool.ShowPOUBody(callID, "MAIN", "", "", ref Code), ErrorCodes.NotAvailableInHideMode);
			Assert.Equal(0, Tool.ShowProjectExt(callID, 0, ref Code));
			Assert.Contains("MAIN: LD x OUT y", Output(() => Tool.ShowPOUBody(callID, "MAIN", "", "", ref Code)));
		}

		[Fact]
		public void PasswordDialogsReadStandardInput() {
			byte[] callID = new byte[32];
			bool readOnly = false;
			// Three user name and password pairs, one each for the create, open and rename
			// dialogs. The last open dialog finds the input used up and is expected to report a
			// cancel.
			Console.SetIn(new StringReader("admin\nsecret\nadmin\nsecret\nadmin\nsecret\n"));
			Assert.Equal(0, Tool.CreateNewProjectWithPasswordDialogExt(PathOf("Safe.prj"), "New", "Safe", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R04, 1, 0, 0, 1, ref callID, ref Code));
			Tool.CloseProject(callID, 0, ref Code);
			Assert.Equal(0, Tool.OpenProjectWithPasswordDialog(PathOf("Safe.prj"), "Open", 0, 0, ref callID, ref readOnly, ref Code));
			Tool.CloseProject(callID, 0, ref Code);
			// A password project cannot be renamed by the plain call, only through the dialog
			// variant.
			Refused(Tool.RenameProject(PathOf("Safe.prj"), "Vault", 0, ref Code), ErrorCodes.AuthenticationIsIncomplete);
			Assert.Equal(0, Tool.RenameProjectWithPasswordDialog(PathOf("Safe.prj"), "Rename", "Vault", 0, ref Code));
			Refused(Tool.OpenProjectWithPasswordDialog(PathOf("Vault.prj"), "Open", 0, 0, ref callID, ref readOnly, ref Code), ErrorCodes.AuthenticationCanceled);
		}

		[Fact]
		public void SimulatedPlcRunsTheBuiltProject() {
			byte[] callID = SampleProject();
			uint error = 0, warning = 0, checkWarning = 0, status = 0, count = 0;
			// Monitoring needs a built project, so it is refused until the build on the next line.
			Refused(Tool.MonitorAll(callID, (int)MonitorAction.Start, ref Code), ErrorCodes.ProjectNotBuilt);
			Tool.BuildProject(callID, ref error, ref warning, ref checkWarning, ref Code);
			Assert.Equal(0, Tool.MonitorAll(callID, (int)MonitorAction.Start, ref Code));
			bool online = false, simulation = false;
			string type = null;
			Tool.IsPlcOnline(callID, ref online, ref simulation, ref type, ref Code);
			Tool.IsSimulation(callID, ref status, ref Code);
			Assert.Equal((true, true, "R04", (uint)SimulationStatus.Running), (online, simulation, type, status));
			Assert.Contains("MAIN.x Var BOOL M0", Output(() => Tool.MonitorPOU(callID, "MAIN", "", "", 0, ref Code)));
			// MAIN is deleted so that a successful upload from the PLC can be seen to bring it
			// back.
			Tool.DeleteProjectViewObject(callID, "MAIN", 0, ref Code);
			int naviError = 0;
			// Reading from a drive without an inserted SD card is refused, while data memory
			// works.
			Refused(Tool.UploadProject(callID, (int)DriveNumber.SdMemoryCard, (uint)PlcFileType.Program, "", ref naviError, ref Code), ErrorCodes.SdCardIsNotInserted);
			Assert.Equal(0, Tool.UploadProject(callID, (int)DriveNumber.DataMemory, (uint)PlcFileType.Program, "", ref naviError, ref Code));
			var names = new List<string>();
			Tool.GetPOUNames(callID, (int)ObjectType.PouPrg, ref count, names, ref Code);
			Assert.Equal(new[] { "MAIN" }, names);
		}
	}
}
