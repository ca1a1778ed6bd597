/*
 * Exercises the tool's object calls on a sample project: XML export and import, POU and label
 * browsing, renaming and deleting, building, and library export, registration and POU update. Each
 * test takes a project handle from SampleProject or NewProject and passes it as callID to every
 * Tool call. A test checks either the returned data or, through Refused, the error code of a
 * rejected call. The ref outputs go into instance fields, and xUnit creates a new instance for
 * each test, so they start at zero and empty every time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace GalleRex.FA.PLC.Tests {

	public class ObjectTests : ToolTest {
		/// <summary>
		/// Shared ref outputs for the counting calls, reset per test because each test runs on a
		/// fresh instance.
		/// </summary>
		uint count, error, warning, checkWarning;
		/// <summary>
		/// Filled by the name-listing calls; one test passes it to two listing calls and asserts on
		/// the combined result.
		/// </summary>
		readonly List<string> names = new();

		[Fact]
		public void XmlIsImportedAndExported() {
			byte[] callID = SampleProject();
			int errors = 0;
			Tool.ExportProjectXml(callID, PathOf("all.xml"), true, ref errors, ref Code);
			Assert.Contains("Name=\"Recipe\"", File.ReadAllText(PathOf("all.xml")));
			Tool.ExportObjectXml(callID, PathOf("one.xml"), false, "Motor", (int)ObjectType.PouFb, ref errors, ref Code);
			string one = File.ReadAllText(PathOf("one.xml"));
			Assert.True(one.Contains("\"Motor\"") && !one.Contains("MAIN"));
			// Importing Motor back in Skip mode into a project that already holds it reports the
			// clash through errors, not through the return value.
			Tool.ImportProjectXml(callID, PathOf("one.xml"), 0, (int)ImportMode.Skip, "", ref errors, ref Code);
			Assert.Equal((int)ImportError.ObjectExists, errors);
			// A well-formed file with an unexpected root element, which the import must refuse.
			File.WriteAllText(PathOf("bad.xml"), "<Other/>");
			Refused(Tool.ImportProjectXml(callID, PathOf("bad.xml"), 0, 0, "", ref errors, ref Code), ErrorCodes.InvalidXmlFile);
		}

		[Fact]
		public void LabelsAreBrowsedByClassAndProperty() {
			byte[] callID = SampleProject();
			Tool.GetPOUNames(callID, (int)ObjectType.PouFb, ref count, names, ref Code);
			Assert.Equal(new[] { "Motor" }, names);
			var labels = new List<LabelInfo>();
			Tool.GetLabels(callID, (int)ObjectType.GlobalLabel, "Globals", (int)LabelClass.VarGlobal, (int)LabelProperty.Assignment, ref count, labels, ref Code);
			// Only the Assignment property was asked for, so the test expects the label's name to
			// stay null while its assignment is filled.
			Assert.Equal((1u, null, "Y0"), (count, labels[0].name, labels[0].assignment));
			string assignment = null, labelClass = null, dataType = null;
			Tool.GetLabelAssignment(callID, "x", "MAIN", (int)ObjectType.PouPrg, ref assignment, ref labelClass, ref dataType, ref Code);
			Assert.Equal(("M0", "Var", "BOOL"), (assignment, labelClass, dataType));
			// Type 0 is passed here; the refusal comes from the missing label, not from the type.
			Refused(Tool.GetLabelAssignment(callID, "z", "MAIN", 0, ref assignment, ref labelClass, ref dataType, ref Code), ErrorCodes.LabelNotFound);
		}

		[Fact]
		public void ObjectsAreRenamedAndDeleted() {
			byte[] callID = SampleProject();
			// A rename onto an existing object's name is refused before any change, so MAIN is
			// still there for the next rename.
			Refused(Tool.RenameObject(callID, "MAIN", 0, "Motor", ref Code), ErrorCodes.ObjectNameExists);
			Assert.Equal(0, Tool.RenameObject(callID, "MAIN", 0, "Main2", ref Code));
			Assert.Equal(0, Tool.DeleteProjectViewObject(callID, "Recipe", (int)ObjectType.Sdt, ref Code));
			Refused(Tool.DeleteProjectViewObject(callID, "Recipe", 0, ref Code), ErrorCodes.DeleteObjectNotFound);
			// Both listing calls receive the same list, and the assertion expects MAIN's new name
			// and Motor, with no SDT left after Recipe's deletion.
			Tool.GetPOUNames(callID, 0, ref count, names, ref Code);
			Tool.GetSDTNames(callID, ref count, names, ref Code);
			Assert.Equal(new[] { "Main2", "Motor" }, names);
		}

		[Fact]
		public void BuildCountsErrorsAndSharedAssignments() {
			byte[] callID = SampleProject();
			bool compiled = false;
			Assert.Equal(0, Tool.RebuildProject(callID, 0, true, ref error, ref warning, ref checkWarning, ref Code));
			Tool.IsProjectCompiled(callID, ref compiled, ref Code);
			// A clean rebuild is expected to leave the project compiled with no errors and two
			// check warnings.
			Assert.Equal((true, 0u, 2u), (compiled, error, checkWarning));
			// The test expects renaming the FB to make the next build fail with one error and
			// clear the compiled flag.
			Tool.RenameObject(callID, "Motor", 0, "Drive", ref Code);
			Refused(Tool.BuildProject(callID, ref error, ref warning, ref checkWarning, ref Code), ErrorCodes.ProjectBuildFailed);
			Tool.IsProjectCompiled(callID, ref compiled, ref Code);
			Assert.Equal((false, 1u), (compiled, error));
		}

		[Fact]
		public void LibraryPousUpdateFromARegisteredLibrary() {
			// library holds the sample project's handle; callID starts as an empty 32-byte buffer
			// for OpenLibrary to fill.
			byte[] library = SampleProject(), callID = new byte[32];
			Tool.ExportLibrary(library, PathOf("lib.xml"), false, ref Code);
			// A second export to the same path is refused because the library file already exists.
			Refused(Tool.ExportLibrary(library, PathOf("lib.xml"), false, ref Code), ErrorCodes.LibraryAlreadyExists);
			Assert.Equal(0, Tool.OpenLibrary(PathOf("lib.xml"), 0, 0, "", ref callID, ref Code));
			// The handle from OpenLibrary is dropped here; the update runs against a second,
			// freshly created project.
			callID = NewProject("Other.prj");
			Assert.Equal(0, Tool.RegisterLibrary(callID, PathOf("lib.xml"), ref Code));
			int errorCount = 0;
			var errors = new List<UpdateLibPouError>();
			var listed = new List<ProjectObject> { new() { type = 1, name = "MAIN" }, new() { type = 1, name = "None" } };
			// Two objects are listed and one of them, "None", does not exist, so the call fails as
			// a whole but reports exactly one error entry, naming that object.
			Refused(Tool.UpdateLibraryPou(callID, PathOf("lib.xml"), 2, listed, true, ref errorCount, errors, ref Code), ErrorCodes.UpdateLibraryPouFailed);
			Assert.Equal((1, "None", (int)UpdateLibraryPouError.ObjectNotFound), (errorCount, errors.Single().projectObject.name, errors[0].errorCode));
			Tool.GetPOUNames(callID, 0, ref count, names, ref Code);
			// Despite the partial failure, the project is expected to list MAIN and Motor
			// afterwards.
			Assert.Equal(new[] { "MAIN", "Motor" }, names);
			Assert.Equal(0, Tool.DeleteLibrary(callID, PathOf("lib.xml"), ref Code));
			// Deleting a registration twice: the second call finds no registered library.
			Refused(Tool.DeleteLibrary(callID, PathOf("lib.xml"), ref Code), ErrorCodes.LibraryNotRegistered);
		}
	}
}
