// Stand-in for the native side: objects, XML, labels, builds and libraries of the modelled tool.
namespace GalleRex.FA.PLC {

    internal unsafe partial struct GXW3OpenIFNative {

        internal int ExportProjectXml(byte* callID, string exportFilePath, bool format, ref int exportErrors, ref int returnCode) => throw new System.NotImplementedException();

        internal int ExportObjectXml(byte* callID, string exportFilePath, bool format, string objectName, int objectType, ref int exportErrors, ref int returnCode) => throw new System.NotImplementedException();

        internal int ExportProjectXmlExt(byte* callID, string exportFilePath, bool format, int exportMode, ref int exportErrors, ref int returnCode) => throw new System.NotImplementedException();

        internal int ExportObjectXmlExt(byte* callID, string exportFilePath, bool format, string objectName, int objectType, int exportMode, ref int exportErrors, ref int returnCode) => throw new System.NotImplementedException();

        internal int ImportProjectXml(byte* callID, string importFilePath, int importFlags, int importMode, string reservedForFutureUse, ref int importErrors, ref int returnCode) => throw new System.NotImplementedException();

        internal int GetGlobalLabelListNames(byte* callID, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) => throw new System.NotImplementedException();

        internal int GetSDTNames(byte* callID, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) => throw new System.NotImplementedException();

        internal int GetPOUNames(byte* callID, int pouType, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) => throw new System.NotImplementedException();

        internal int GetLabels(byte* callID, int labelListType, string labelListName, int classFilter, int requestedProperties, ref uint count, System.Collections.Generic.List<LabelInfo> labels, ref int returnCode) => throw new System.NotImplementedException();

        internal int GetLabelAssignment(byte* callID, string labelName, string objectName, int objectType, ref string labelAssignment, ref string labelClass, ref string labelDataType, ref int returnCode) => throw new System.NotImplementedException();

        internal int RenameObject(byte* callID, string objectName, int objectType, string newObjectName, ref int returnCode) => throw new System.NotImplementedException();

        internal int DeleteProjectViewObject(byte* callID, string objectName, int objectType, ref int returnCode) => throw new System.NotImplementedException();

        internal int BuildProject(byte* callID, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) => throw new System.NotImplementedException();

        internal int RebuildProject(byte* callID, int labelAssignmentType, bool checkProgram, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) => throw new System.NotImplementedException();

        internal int IsProjectCompiled(byte* callID, ref bool isCompiled, ref int returnCode) => throw new System.NotImplementedException();

        internal int ExportLibrary(byte* callID, string filePath, bool allowOverwrite, ref int returnCode) => throw new System.NotImplementedException();

        internal int OpenLibrary(string filePath, ushort timeOut, int openInterfaceMode, string password, byte* callID, ref int returnCode) => throw new System.NotImplementedException();

        internal int RegisterLibrary(byte* callID, string filePath, ref int returnCode) => throw new System.NotImplementedException();

        internal int UpdateLibrary(byte* callID, string filePath, ref int returnCode) => throw new System.NotImplementedException();

        internal int DeleteLibrary(byte* callID, string filePath, ref int returnCode) => throw new System.NotImplementedException();

        internal int UpdateLibraryPou(byte* callID, string libraryPath, uint objectCount, System.Collections.Generic.List<ProjectObject> objectList, bool updateDependentObjects, ref int errorCount, _ST_UPDATELIBPOU_ERROR** errorDetail, ref int returnCode) => throw new System.NotImplementedException();

    }
}
