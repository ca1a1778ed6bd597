// Stand-in for the native side: objects, XML, labels, builds and libraries of the modelled tool.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GalleRex.FA.PLC {

	internal unsafe partial struct GXW3OpenIFNative {

		const int Pou = (int)(ObjectType.PouPrg | ObjectType.PouFb | ObjectType.PouFun);

		static readonly string[] BasicTypes = { "BOOL", "INT", "DINT", "UINT", "UDINT", "WORD", "DWORD", "REAL", "LREAL", "STRING", "WSTRING", "TIME", "TIMER", "COUNTER" };

		static IEnumerable<XElement> OfType(XContainer container, int type) => container.Elements("Object").Where(element => ((int)element.Attribute("Type") & type) != 0);

		/// <summary>
		/// The object of that name whose Type has a bit of type; any type for 0.
		/// </summary>
		static XElement Object(XContainer container, string name, int type) => OfType(container, type == 0 ? -1 : type).FirstOrDefault(element => Attr(element, "Name") == name);

		static XElement Label(XElement owner, string name) => owner.Elements("Label").FirstOrDefault(label => Attr(label, "Name") == name);

		internal int ExportProjectXml(byte* callID, string exportFilePath, bool format, ref int exportErrors, ref int returnCode) =>
			Export(callID, exportFilePath, format, null, 0, ref exportErrors, ref returnCode);

		internal int ExportObjectXml(byte* callID, string exportFilePath, bool format, string objectName, int objectType, ref int exportErrors, ref int returnCode) =>
			Export(callID, exportFilePath, format, objectName, objectType, ref exportErrors, ref returnCode);

		internal int ExportProjectXmlExt(byte* callID, string exportFilePath, bool format, int exportMode, ref int exportErrors, ref int returnCode) =>
			Export(callID, exportFilePath, format, null, 0, ref exportErrors, ref returnCode);

		internal int ExportObjectXmlExt(byte* callID, string exportFilePath, bool format, string objectName, int objectType, int exportMode, ref int exportErrors, ref int returnCode) =>
			Export(callID, exportFilePath, format, objectName, objectType, ref exportErrors, ref returnCode);

		/// <summary>
		/// Writes the project form: the whole project, or only the named object.
		/// </summary>
		static int Export(byte* callID, string path, bool format, string objectName, int objectType, ref int exportErrors, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			var xml = new XElement(project.Xml);
			if (objectName != null) {
				XElement element = Object(xml, objectName, objectType);
				if (element == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
				xml.Elements().Remove();
				xml.Add(element);
			}
			xml.Save(path, format ? SaveOptions.None : SaveOptions.DisableFormatting);
			exportErrors = 0;
			return Ok(ref returnCode);
		}

		internal int ImportProjectXml(byte* callID, string importFilePath, int importFlags, int importMode, string reservedForFutureUse, ref int importErrors, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (!File.Exists(importFilePath)) return Fail(ref returnCode, ErrorCodes.FileNotExist);
			XElement xml;
			try {
				xml = XElement.Load(importFilePath);
			}
			catch (System.Xml.XmlException) {
				xml = null;
			}
			if (xml?.Name != "Project") return Fail(ref returnCode, ErrorCodes.InvalidXmlFile);
			importErrors = 0;
			foreach (XElement element in xml.Elements("Object")) {
				XElement existing = Object(project.Xml, Attr(element, "Name"), 0);
				if (existing != null && importMode == (int)ImportMode.Skip) {
					importErrors |= (int)ImportError.ObjectExists;
					continue;
				}
				existing?.Remove();
				project.Xml.Add(element);
			}
			Changed(project);
			return Ok(ref returnCode);
		}

		internal int GetGlobalLabelListNames(byte* callID, ref uint count, List<string> objectNames, ref int returnCode) =>
			Names(callID, (int)ObjectType.GlobalLabel, ref count, objectNames, ref returnCode);

		internal int GetSDTNames(byte* callID, ref uint count, List<string> objectNames, ref int returnCode) =>
			Names(callID, (int)ObjectType.Sdt, ref count, objectNames, ref returnCode);

		internal int GetPOUNames(byte* callID, int pouType, ref uint count, List<string> objectNames, ref int returnCode) =>
			Names(callID, pouType == 0 ? Pou : pouType, ref count, objectNames, ref returnCode);

		static int Names(byte* callID, int type, ref uint count, List<string> objectNames, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			string[] names = OfType(project.Xml, type).Select(element => Attr(element, "Name")).ToArray();
			objectNames.AddRange(names);
			count = (uint)names.Length;
			return Ok(ref returnCode);
		}

		/// <summary>
		/// The labels of a global label list, or of a POU for the POU label types, of the classes in
		/// classFilter, with the fields in requestedProperties; 0 means all in either.
		/// </summary>
		internal int GetLabels(byte* callID, int labelListType, string labelListName, int classFilter, int requestedProperties, ref uint count, List<LabelInfo> labels, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement list = Object(project.Xml, labelListName, labelListType == (int)ObjectType.GlobalLabel ? labelListType : Pou);
			if (list == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			count = 0;
			foreach (XElement label in list.Elements("Label").Where(label => classFilter == 0 || (classFilter & (int)System.Enum.Parse<LabelClass>(Attr(label, "Class"))) != 0)) {
				string Field(LabelProperty property, string name) => requestedProperties == 0 || (requestedProperties & (int)property) != 0 ? Attr(label, name) : null;
				labels.Add(new LabelInfo {
					name = Field(LabelProperty.Name, "Name"), dataType = Field(LabelProperty.Datatype, "DataType"), className = Field(LabelProperty.Class, "Class"),
					assignment = Field(LabelProperty.Assignment, "Assignment"), initialValue = Field(LabelProperty.Initial, "InitialValue"),
					constant = Field(LabelProperty.Constant, "Constant"), comment = Field(LabelProperty.Comment1, "Comment"), remark = Field(LabelProperty.Remark, "Remark")
				});
				count++;
			}
			return Ok(ref returnCode);
		}

		internal int GetLabelAssignment(byte* callID, string labelName, string objectName, int objectType, ref string labelAssignment, ref string labelClass, ref string labelDataType, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement owner = Object(project.Xml, objectName, objectType);
			if (owner == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			XElement label = Label(owner, labelName);
			if (label == null) return Fail(ref returnCode, ErrorCodes.LabelNotFound);
			labelAssignment = Attr(label, "Assignment");
			labelClass = Attr(label, "Class");
			labelDataType = Attr(label, "DataType");
			return Ok(ref returnCode);
		}

		internal int RenameObject(byte* callID, string objectName, int objectType, string newObjectName, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement element = Object(project.Xml, objectName, objectType);
			if (element == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			if (string.IsNullOrEmpty(newObjectName)) return Fail(ref returnCode, ErrorCodes.ObjectNameInvalid);
			if (Object(project.Xml, newObjectName, 0) != null) return Fail(ref returnCode, ErrorCodes.ObjectNameExists);
			element.SetAttributeValue("Name", newObjectName);
			Changed(project);
			return Ok(ref returnCode);
		}

		internal int DeleteProjectViewObject(byte* callID, string objectName, int objectType, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement element = Object(project.Xml, objectName, objectType);
			if (element == null) return Fail(ref returnCode, ErrorCodes.DeleteObjectNotFound);
			element.Remove();
			Changed(project);
			return Ok(ref returnCode);
		}

		internal int BuildProject(byte* callID, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) =>
			Build(callID, true, ref error, ref warning, ref checkWarning, ref returnCode);

		internal int RebuildProject(byte* callID, int labelAssignmentType, bool checkProgram, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) =>
			Build(callID, checkProgram, ref error, ref warning, ref checkWarning, ref returnCode);

		/// <summary>
		/// Errors: labels of an unknown data type. Warnings: POUs with an empty body. Check warnings:
		/// labels whose assignment another label uses too.
		/// </summary>
		static int Build(byte* callID, bool checkProgram, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement[] labels = project.Xml.Elements("Object").Elements("Label").ToArray();
			var known = BasicTypes.Concat(OfType(project.Xml, (int)(ObjectType.Sdt | ObjectType.PouFb)).Select(element => Attr(element, "Name"))).ToHashSet();
			error = (uint)labels.Count(label => !known.Contains(Attr(label, "DataType")));
			warning = (uint)OfType(project.Xml, Pou).Count(element => Attr(element, "Body") == "");
			checkWarning = checkProgram ? (uint)labels.GroupBy(label => Attr(label, "Assignment")).Where(group => group.Key != "" && group.Count() > 1).Sum(group => group.Count()) : 0;
			if (error > 0) return Fail(ref returnCode, ErrorCodes.ProjectBuildFailed);
			project.Compiled = true;
			return Ok(ref returnCode);
		}

		internal int IsProjectCompiled(byte* callID, ref bool isCompiled, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			isCompiled = project.Compiled;
			return Ok(ref returnCode);
		}

		internal int ExportLibrary(byte* callID, string filePath, bool allowOverwrite, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (File.Exists(filePath) && !allowOverwrite) return Fail(ref returnCode, ErrorCodes.LibraryAlreadyExists);
			project.Xml.Save(filePath);
			return Ok(ref returnCode);
		}

		internal int OpenLibrary(string filePath, ushort timeOut, int openInterfaceMode, string password, byte* callID, ref int returnCode) {
			if (!File.Exists(filePath)) return Fail(ref returnCode, ErrorCodes.OpenLibraryFailed);
			XElement xml = XElement.Load(filePath);
			if (Attr(xml, "Password") != (password ?? "")) return Fail(ref returnCode, ErrorCodes.IncorrectLibraryPassword);
			bool isReadOnly = false;
			return Open(filePath, openInterfaceMode, Attr(xml, "User"), password ?? "", callID, ref isReadOnly, ref returnCode);
		}

		static XElement Library(Project project, string filePath) =>
			project.Xml.Elements("Library").FirstOrDefault(library => Attr(library, "Path") == Path.GetFullPath(filePath));

		internal int RegisterLibrary(byte* callID, string filePath, ref int returnCode) => Library(callID, filePath, true, true, ref returnCode);

		internal int UpdateLibrary(byte* callID, string filePath, ref int returnCode) => Library(callID, filePath, false, true, ref returnCode);

		internal int DeleteLibrary(byte* callID, string filePath, ref int returnCode) => Library(callID, filePath, false, false, ref returnCode);

		/// <summary>
		/// Register adds a Library that is not there yet; otherwise it must be there, and is read from
		/// its file again when read is set, or dropped.
		/// </summary>
		static int Library(byte* callID, string filePath, bool register, bool read, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement library = Library(project, filePath);
			if (register && library != null) return Fail(ref returnCode, ErrorCodes.LibraryAlreadyRegistered);
			if (!register && library == null) return Fail(ref returnCode, ErrorCodes.LibraryNotRegistered);
			if (read && !File.Exists(filePath)) return Fail(ref returnCode, ErrorCodes.FileNotExist);
			library?.Remove();
			if (read) project.Xml.Add(new XElement("Library", new XAttribute("Path", Path.GetFullPath(filePath)), XElement.Load(filePath).Elements("Object")));
			Changed(project);
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Copies the first objectCount listed POUs from a registered library into the project, with
		/// the SDTs and FBs that their labels use when updateDependentObjects is set. The per-object
		/// errors come back in a block from Module1.@new, which the caller frees.
		/// </summary>
		internal int UpdateLibraryPou(byte* callID, string libraryPath, uint objectCount, List<ProjectObject> objectList, bool updateDependentObjects, ref int errorCount, _ST_UPDATELIBPOU_ERROR** errorDetail, ref int returnCode) {
			errorCount = 0;
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement library = Library(project, libraryPath);
			if (library == null) return Fail(ref returnCode, ErrorCodes.LibraryNotRegistered);
			var errors = new List<(ProjectObject Listed, UpdateLibraryPouError Error)>();
			var copies = new List<XElement>();
			foreach (ProjectObject listed in objectList.Take((int)objectCount)) {
				XElement element = Object(library, listed.name, 0);
				if (element == null) errors.Add((listed, UpdateLibraryPouError.ObjectNotFound));
				else if (((int)element.Attribute("Type") & Pou) == 0) errors.Add((listed, UpdateLibraryPouError.InvalidObjectType));
				else copies.Add(element);
			}
			if (updateDependentObjects) {
				var used = copies.Elements("Label").Select(label => Attr(label, "DataType")).ToHashSet();
				copies = copies.Union(OfType(library, (int)(ObjectType.Sdt | ObjectType.PouFb)).Where(element => used.Contains(Attr(element, "Name")))).ToList();
			}
			foreach (XElement copy in copies) {
				Object(project.Xml, Attr(copy, "Name"), 0)?.Remove();
				project.Xml.Add(new XElement(copy));
			}
			Changed(project);
			byte* block = (byte*)Module1.@new((uint)(sizeof(_ST_UPDATELIBPOU_ERROR) * errors.Count));
			for (int index = 0; index < errors.Count; index++) {
				byte* entry = block + sizeof(_ST_UPDATELIBPOU_ERROR) * index;
				*(int*)entry = errors[index].Listed.type;
				Chars(entry + 4, errors[index].Listed.name, 514);
				*(int*)(entry + 518) = (int)errors[index].Error;
			}
			*errorDetail = (_ST_UPDATELIBPOU_ERROR*)block;
			errorCount = errors.Count;
			return errorCount == 0 ? Ok(ref returnCode) : Fail(ref returnCode, ErrorCodes.UpdateLibraryPouFailed);
		}
	}
}
