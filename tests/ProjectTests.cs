/*
 * Tests project-level calls: creating, opening, saving, renaming and deleting project files,
 * password protection, changing the PLC type, the default connection and the series and type
 * catalogue. Most tests start from NewProject and pass its handle to each call. Checks go through
 * the returned error code, through ref outputs, or through the project file written to disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace GalleRex.FA.PLC.Tests {

	public class ProjectTests : ToolTest {

		[Fact]
		public void DestroyClosesWhatTheInterfaceHadOpen() {
			int version = 0, count = 0;
			Tool.GetOpenIFVersion(ref version);
			Assert.Equal(1, version);
			NewProject();
			// After Destroy a fresh instance from Create is expected to see no client holding
			// Demo.prj, so destroying the interface must close what it had open.
			GXW3OpenIFManagedFactory.Instance.Destroy();
			GXW3OpenIFManagedFactory.Instance.Create().IsProjectOpened(PathOf("Demo.prj"), ref count, ref Code);
			Assert.Equal(0, count);
		}

		[Fact]
		public void CreatedProjectIsOnDiskAndReopens() {
			// second is a separate handle buffer for opening the same file a second time.
			byte[] callID = NewProject(), second = new byte[32];
			Tool.CloseProject(callID, 0, ref Code);
			// A closed handle is rejected even though the file still exists.
			Refused(Tool.SaveProject(callID, ref Code), ErrorCodes.ProjectIsNotOpened);
			bool readOnly = true;
			uint type = 0, series = 0;
			Assert.Equal(0, Tool.OpenProject(PathOf("Demo.prj"), 0, 0, ref callID, ref readOnly, ref Code));
			Tool.GetPlcType(callID, ref type, ref series, ref Code);
			Assert.Equal(((uint)PlcType.R04, false), (type, readOnly));
			// The first handle still holds the file, so a second open is expected to come back
			// read-only; AttachProject then succeeds on the same handle.
			Tool.OpenProject(PathOf("Demo.prj"), 0, 0, ref second, ref readOnly, ref Code);
			Assert.True(readOnly);
			Assert.Equal(0, Tool.AttachProject(PathOf("Demo.prj"), ref second, ref readOnly, ref Code));
		}

		[Fact]
		public void PasswordProjectOpensOnlyWithItsPassword() {
			byte[] callID = new byte[32];
			bool readOnly = false;
			Tool.CreateNewProjectWithPasswordExt(PathOf("Safe.prj"), "Safe", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R08, 1, 0, 0, "admin", "secret", 1, ref callID, ref Code);
			Tool.CloseProject(callID, 0, ref Code);
			Refused(Tool.OpenProject(PathOf("Safe.prj"), 0, 0, ref callID, ref readOnly, ref Code), ErrorCodes.AuthenticationIsIncomplete);
			Refused(Tool.OpenProjectWithPassword(PathOf("Safe.prj"), 0, 0, "admin", "wrong", ref callID, ref readOnly, ref Code), ErrorCodes.NameOrPasswordMismatch);
			Assert.Equal(0, Tool.OpenProjectWithPassword(PathOf("Safe.prj"), 0, 0, "admin", "secret", ref callID, ref readOnly, ref Code));
		}

		[Fact]
		public void SaveAndSaveAsClearTheModifiedFlag() {
			byte[] callID = NewProject();
			bool modified = false;
			// Changing the PLC type is used here only to set the modified flag that saving clears.
			Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.RCPU, (uint)PlcType.R16, 0, "", "", "", false, ref Code);
			Tool.IsProjectModified(callID, ref modified, ref Code);
			Assert.True(modified);
			Tool.SaveProject(callID, ref Code);
			Tool.IsProjectModified(callID, ref modified, ref Code);
			Assert.False(modified);
			// SaveAs will not overwrite an existing project file.
			Refused(Tool.SaveAsProject(callID, PathOf("Demo.prj"), "Copy", 0, 0, ref Code), ErrorCodes.ProjectFileAlreadyExist);
			Assert.Equal(0, Tool.SaveAsProject(callID, PathOf("Copy.prj"), "Copy", 0, 0, ref Code));
			// The saved copy is expected to record the changed type in its PlcType attribute.
			Assert.Contains("PlcType=\"4099\"", File.ReadAllText(PathOf("Copy.prj")));
		}

		[Fact]
		public void ProjectFilesAreRenamedAndDeleted() {
			byte[] callID = NewProject("Work/Old.prj");
			// An open project cannot be renamed; after closing, the rename goes through.
			Refused(Tool.RenameProject(PathOf("Work/Old.prj"), "New", 0, ref Code), ErrorCodes.DisableOperation);
			Tool.CloseProject(callID, 0, ref Code);
			Assert.Equal(0, Tool.RenameProject(PathOf("Work/Old.prj"), "New", 0, ref Code));
			Assert.Equal(0, Tool.DeleteProject(callID, PathOf("Work/New.prj"), true, 0, ref Code));
			Assert.False(Directory.Exists(PathOf("Work")));
			Refused(Tool.DeleteProject(callID, PathOf("Work/New.prj"), true, 0, ref Code), ErrorCodes.ProjectFileNotExist);
		}

		[Fact]
		public void PlcTypeChangesWithinItsSeries() {
			byte[] callID = NewProject();
			string typeName = null;
			// FX5U is refused under the RCPU series and accepted only under its own series,
			// FX5CPU.
			Refused(Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.RCPU, (uint)PlcType.FX5U, 0, "", "", "", false, ref Code), ErrorCodes.InvalidPlcType);
			Assert.Equal(0, Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.FX5CPU, (uint)PlcType.FX5U, 0, "", "", "", false, ref Code));
			Tool.GetPlcTypeString(callID, ref typeName, ref Code);
			Assert.Equal("FX5U", typeName);
		}

		[Fact]
		public void DefaultConnectionIsReadBack() {
			byte[] callID = NewProject();
			var connection = new ConnectionInfo();
			string name = null;
			connection.connectionCommonData.host = "plc-line-3";
			connection.connectionCommonData.IPAddr = new[] { 127, 0, 0, 1 };
			connection.connectionProperty.propertyStrArray = Enumerable.Range(0, 11).Select(index => "property " + index).ToArray();
			Tool.SetDefaultConnection(callID, connection, ref Code);
			var back = new ConnectionInfo();
			Assert.Equal(0, Tool.GetDefaultConnection(callID, ref back, ref name, ref Code));
			// The connection name returned is expected to equal the host that was set.
			Assert.Equal(("plc-line-3", "plc-line-3", "property 10"), (name, back.connectionCommonData.host, back.connectionProperty.propertyStrArray[10]));
			Assert.Equal(connection.connectionCommonData.IPAddr, back.connectionCommonData.IPAddr);
			Tool.SaveProject(callID, ref Code);
			// The project file's element text is decoded from Base64 and its nonzero bytes are
			// counted; any change to which connection fields are written, or how, changes this
			// count.
			Assert.Equal(123, System.Convert.FromBase64String(System.Xml.Linq.XElement.Load(PathOf("Demo.prj")).Value).Count(value => value != 0));
		}

		[Fact]
		public void CatalogueListsSeriesAndTheTypesOfOne() {
			byte[] callID = NewProject();
			uint size = 0;
			var products = new List<ProductInfo>();
			Tool.GetPlcSeriesList(callID, 0, ref size, products, ref Code);
			// Series are expected in this fixed order.
			Assert.Equal(new[] { "NCCPU", "RCPU", "FX5CPU" }, products.Select(product => product.name));
			products.Clear();
			Tool.GetPlcTypeList(callID, (uint)PlcSeries.NCCPU, 0, ref size, products, ref Code);
			// The NCCPU series is expected to hold exactly one type.
			Assert.Equal((1u, (uint)PlcType.R16NC, "R16NC"), (size, products[0].id, products[0].name));
			// An unknown series number is refused rather than answered with an empty list.
			Refused(Tool.GetPlcTypeList(callID, 99, 0, ref size, products, ref Code), ErrorCodes.InvalidPlcSeries);
		}
	}
}
