using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace GalleRex.FA.PLC.Tests {

    public class ProjectTests : ToolTest {

        [Fact]
        public void DestroyClosesWhatTheInterfaceHadOpen() {
            int version = 0, count = 0;
            Assert.Equal(0, Tool.GetOpenIFVersion(ref version));
            Assert.Equal(1, version);
            NewProject();
            Tool.IsProjectOpened(PathOf("Demo.prj"), ref count, ref Code);
            Assert.Equal(1, count);
            GXW3OpenIFManagedFactory.Instance.Destroy();
            GXW3OpenIFManagedFactory.Instance.Create().IsProjectOpened(PathOf("Demo.prj"), ref count, ref Code);
            Assert.Equal(0, count);
        }

        [Fact]
        public void CreatedProjectIsOnDiskAndReopens() {
            byte[] callID = NewProject();
            Assert.Equal(0, Tool.CloseProject(callID, 0, ref Code));
            Refused(Tool.SaveProject(callID, ref Code), ErrorCodes.ProjectIsNotOpened);
            Assert.True(File.Exists(PathOf("Demo.prj")));
            Refused(Tool.CreateNewProject(PathOf("Demo.prj"), "Demo", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R04, 1, 0, 0, ref callID, ref Code), ErrorCodes.ProjectFileAlreadyExist);
            bool readOnly = true;
            uint type = 0, series = 0;
            Assert.Equal(0, Tool.OpenProject(PathOf("Demo.prj"), 0, 0, ref callID, ref readOnly, ref Code));
            Assert.False(readOnly);
            Tool.GetPlcType(callID, ref type, ref series, ref Code);
            Assert.Equal(((uint)PlcType.R04, (uint)PlcSeries.RCPU), (type, series));
            byte[] second = new byte[32];
            Assert.Equal(0, Tool.OpenProject(PathOf("Demo.prj"), 0, 0, ref second, ref readOnly, ref Code));
            Assert.True(readOnly);
            Refused(Tool.OpenProject(PathOf("None.prj"), 0, 0, ref second, ref readOnly, ref Code), ErrorCodes.ProjectFileNotExist);
        }

        [Fact]
        public void PasswordProjectOpensOnlyWithItsPassword() {
            byte[] callID = new byte[32];
            bool readOnly = false;
            Assert.Equal(0, Tool.CreateNewProjectWithPasswordExt(PathOf("Safe.prj"), "Safe", 0, (uint)PlcSeries.RCPU, (uint)PlcType.R08, 1, 0, 0, "admin", "secret", (uint)OperationMode.Process, ref callID, ref Code));
            Tool.CloseProject(callID, 0, ref Code);
            Refused(Tool.OpenProject(PathOf("Safe.prj"), 0, 0, ref callID, ref readOnly, ref Code), ErrorCodes.AuthenticationIsIncomplete);
            Refused(Tool.OpenProjectWithPassword(PathOf("Safe.prj"), 0, 0, "admin", "wrong", ref callID, ref readOnly, ref Code), ErrorCodes.NameOrPasswordMismatch);
            Assert.Equal(0, Tool.OpenProjectWithPassword(PathOf("Safe.prj"), 0, 0, "admin", "secret", ref callID, ref readOnly, ref Code));
        }

        [Fact]
        public void SaveAndSaveAsClearTheModifiedFlag() {
            byte[] callID = NewProject();
            bool modified = true;
            Tool.IsProjectModified(callID, ref modified, ref Code);
            Assert.False(modified);
            Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.RCPU, (uint)PlcType.R16, 0, "", "", "", false, ref Code);
            Tool.IsProjectModified(callID, ref modified, ref Code);
            Assert.True(modified);
            Assert.Equal(0, Tool.SaveProject(callID, ref Code));
            Tool.IsProjectModified(callID, ref modified, ref Code);
            Assert.False(modified);
            Assert.Contains("4099", File.ReadAllText(PathOf("Demo.prj")));
            Refused(Tool.SaveAsProject(callID, PathOf("Demo.prj"), "Copy", 0, 0, ref Code), ErrorCodes.ProjectFileAlreadyExist);
            Assert.Equal(0, Tool.SaveAsProject(callID, PathOf("Copy/Copy.prj"), "Copy", 0, 0, ref Code));
            Assert.Contains("Title=\"Copy\"", File.ReadAllText(PathOf("Copy/Copy.prj")));
            int count = 0;
            Tool.IsProjectOpened(PathOf("Copy/Copy.prj"), ref count, ref Code);
            Assert.Equal(1, count);
        }

        [Fact]
        public void ProjectFilesAreRenamedAndDeleted() {
            byte[] callID = NewProject("Work/Old.prj");
            Refused(Tool.RenameProject(PathOf("Work/Old.prj"), "New", 0, ref Code), ErrorCodes.DisableOperation);
            Tool.CloseProject(callID, 0, ref Code);
            Assert.Equal(0, Tool.RenameProject(PathOf("Work/Old.prj"), "New", 0, ref Code));
            Assert.True(File.Exists(PathOf("Work/New.prj")));
            Refused(Tool.RenameProject(PathOf("Work/Old.prj"), "Other", 0, ref Code), ErrorCodes.ProjectFileNotExist);
            Assert.Equal(0, Tool.DeleteProject(callID, PathOf("Work/New.prj"), true, 0, ref Code));
            Assert.False(Directory.Exists(PathOf("Work")));
            Refused(Tool.DeleteProject(callID, PathOf("Work/New.prj"), true, 0, ref Code), ErrorCodes.ProjectFileNotExist);
        }

        [Fact]
        public void PlcTypeChangesWithinItsSeries() {
            byte[] callID = NewProject();
            string typeName = null;
            Tool.GetPlcTypeString(callID, ref typeName, ref Code);
            Assert.Equal("R04", typeName);
            Refused(Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.RCPU, (uint)PlcType.FX5U, 0, "", "", "", false, ref Code), ErrorCodes.InvalidPlcType);
            Refused(Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.FX5CPU, (uint)PlcType.FX5U, 0, "", "", PathOf("Demo.prj"), false, ref Code), ErrorCodes.ProjectFileAlreadyExist);
            Assert.Equal(0, Tool.ChangePlcTypeExt(callID, (uint)PlcSeries.FX5CPU, (uint)PlcType.FX5U, 0, "", "", PathOf("Fx.prj"), false, ref Code));
            Tool.GetPlcTypeString(callID, ref typeName, ref Code);
            Assert.Equal("FX5U", typeName);
            Assert.Contains("528", File.ReadAllText(PathOf("Fx.prj")));
        }

        [Fact]
        public void DefaultConnectionIsReadBack() {
            byte[] callID = NewProject();
            var connection = new ConnectionInfo();
            string name = null;
            Tool.GetDefaultConnection(callID, ref connection, ref name, ref Code);
            Assert.Equal(("", ""), (name, connection.connectionCommonData.host));
            Assert.Equal(new[] { 0, 0, 0, 0 }, connection.connectionCommonData.IPAddr);
            connection.connectionCommonData.host = "plc-line-3";
            connection.connectionCommonData.IPAddr = new[] { 127, 0, 0, 1 };
            connection.connectionCommonData.portNo = 5562;
            connection.connectionProperty.propertyStrArray = Enumerable.Range(0, 11).Select(index => "property " + index).ToArray();
            Assert.Equal(0, Tool.SetDefaultConnection(callID, connection, ref Code));
            var back = new ConnectionInfo();
            Assert.Equal(0, Tool.GetDefaultConnection(callID, ref back, ref name, ref Code));
            Assert.Equal(("plc-line-3", "plc-line-3", 5562, "property 10"), (name, back.connectionCommonData.host, back.connectionCommonData.portNo, back.connectionProperty.propertyStrArray[10]));
            Assert.Equal(connection.connectionCommonData.IPAddr, back.connectionCommonData.IPAddr);
        }

        [Fact]
        public void CatalogueListsSeriesTypesAndLanguages() {
            byte[] callID = NewProject();
            uint size = 0;
            var products = new List<ProductInfo>();
            Assert.Equal(0, Tool.GetPlcSeriesList(callID, 0, ref size, products, ref Code));
            Assert.Equal(new[] { "NCCPU", "RCPU", "FX5CPU" }, products.Select(product => product.name));
            products.Clear();
            Tool.GetPlcTypeList(callID, (uint)PlcSeries.NCCPU, 0, ref size, products, ref Code);
            Assert.Equal((1u, (uint)PlcType.R16NC, "R16NC"), (size, products[0].id, products[0].name));
            Refused(Tool.GetPlcTypeList(callID, 99, 0, ref size, products, ref Code), ErrorCodes.InvalidPlcSeries);
            Assert.Single(products);
            Tool.GetLanguageTypeList(callID, (uint)PlcType.R04, 0, ref size, products, ref Code);
            Assert.Equal(5, products.Count);
            Refused(Tool.GetLanguageTypeList(callID, 7, 0, ref size, products, ref Code), ErrorCodes.InvalidPlcType);
        }
    }
}
