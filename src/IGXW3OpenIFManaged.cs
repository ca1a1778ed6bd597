/*
 * Declares the managed surface for driving a PLC engineering environment: creating, opening,
 * saving, building, exporting and importing projects, reading labels, maintaining libraries,
 * showing editors and dialogs, and querying device lists and online state. Every method returns an
 * int, and all but GetOpenIFVersion also give back a returnCode through a ref int. Calls that
 * create, open or attach a project, or open a library, hand back a call identifier through ref
 * byte[] callID. Most other methods take that byte array as their first argument, so it has to be
 * obtained before them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GalleRex.FA.PLC
{
	/// <summary>
	/// Results come back through ref parameters and through caller-supplied lists, and the int
	/// return value and returnCode are separate outputs of each call.
	/// </summary>
	public interface IGXW3OpenIFManaged
	{
		#region Project methods
		/// <summary>
		/// plcSeries, plcType and languageType are uint, the same underlying type as the PlcSeries,
		/// PlcType and Language enums, so those values convert by a plain cast. timeOut is a
		/// ushort, so it cannot exceed 65535.
		/// </summary>
		int CreateNewProject(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref int returnCode);

		/// <summary>
		/// callID is passed by ref, so the call can replace the array the caller passed in, and
		/// isReadOnly is a second output beside it.
		/// </summary>
		int OpenProject(string projectPath, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref bool isReadOnly, ref int returnCode);

		int CloseProject(byte[] callID, int option, ref int returnCode);

		int AttachProject(string projectPath, ref byte[] callID, ref bool isReadOnly, ref int returnCode);

		int SaveProject(byte[] callID, ref int returnCode);

		int SaveAsProject(byte[] callID, string newProjectPath, string newTitle, int saveType, int inheritanceRights, ref int returnCode);

		/// <summary>
		/// UnmanagedType.U1 marshals the bool as a single byte when this interface is used across
		/// interop, instead of the default wider form.
		/// </summary>
		int DeleteProject(byte[] callID, string projectPath, [MarshalAs(UnmanagedType.U1)] bool deleteWorkspaceIfEmpty, ushort timeOut, ref int returnCode);

		int RenameProject(string projectPath, string newProjectName, ushort timeOut, ref int returnCode);

		int IsProjectOpened(string projectPath, ref int openCount, ref int returnCode);

		int GetPlcType(byte[] callID, ref uint plcType, ref uint plcSeries, ref int returnCode);

		int GetDefaultConnection(byte[] callID, ref ConnectionInfo connectionInfo, ref string connectionName, ref int returnCode);

		int SetDefaultConnection(byte[] callID, ConnectionInfo connectionInfo, ref int returnCode);

		int DeleteProjectViewObject(byte[] callID, string objectName, int objectType, ref int returnCode);

		int ExportProjectXml(byte[] callID, string exportFilePath, [MarshalAs(UnmanagedType.U1)] bool format, ref int exportErrors, ref int returnCode);

		int ExportObjectXml(byte[] callID, string exportFilePath, [MarshalAs(UnmanagedType.U1)] bool format, string objectName, int objectType, ref int exportErrors, ref int returnCode);

		int ImportProjectXml(byte[] callID, string importFilePath, int importFlags, int importMode, string reservedForFutureUse, ref int importErrors, ref int returnCode);

		/// <summary>
		/// Takes the same parameters as ExportProjectXml, plus an int exportMode placed before the
		/// two ref outputs.
		/// </summary>
		int ExportProjectXmlExt(byte[] callID, string exportFilePath, [MarshalAs(UnmanagedType.U1)] bool format, int exportMode, ref int exportErrors, ref int returnCode);

		int ExportObjectXmlExt(byte[] callID, string exportFilePath, [MarshalAs(UnmanagedType.U1)] bool format, string objectName, int objectType, int exportMode, ref int exportErrors, ref int returnCode);

		/// <summary>
		/// userName and password are plain strings, and operationMode is a uint, the underlying
		/// type of the OperationMode enum.
		/// </summary>
		int CreateNewProjectWithPasswordExt(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, string userName, string password, uint operationMode, ref byte[] callID, ref int returnCode);

		int OpenProjectWithPassword(string projectPath, ushort timeOut, int openInterfaceMode, string userName, string password, ref byte[] callID, ref bool isReadOnly, ref int returnCode);

		int ChangePlcTypeExt(byte[] callID, uint plcSeries, uint plcType, uint operationMode, string userName, string password, string newProjectPath, [MarshalAs(UnmanagedType.U1)] bool overwrite, ref int returnCode);

		int RenameObject(byte[] callID, string objectName, int objectType, string newObjectName, ref int returnCode);

		int IsProjectModified(byte[] callID, ref bool isModified, ref int returnCode);

		int IsProjectCompiled(byte[] callID, ref bool isCompiled, ref int returnCode);

		int BuildProject(byte[] callID, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode);

		int RebuildProject(byte[] callID, int labelAssignmentType, [MarshalAs(UnmanagedType.U1)] bool checkProgram, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode);

		int GetPlcTypeString(byte[] callID, ref string plcTypeString, ref int returnCode);

		/// <summary>
		/// objectNames is not passed by ref, so names can only come back as changes to the caller's
		/// List, never as a new list. The count comes back separately through ref uint.
		/// </summary>
		int GetGlobalLabelListNames(byte[] callID, ref uint count, List<string> objectNames, ref int returnCode);

		int GetSDTNames(byte[] callID, ref uint count, List<string> objectNames, ref int returnCode);

		int GetPOUNames(byte[] callID, int pouType, ref uint count, List<string> objectNames, ref int returnCode);

		/// <summary>
		/// Follows the same count-plus-list pattern as the name queries, with LabelInfo entries in
		/// the caller's list.
		/// </summary>
		int GetLabels(byte[] callID, int labelListType, string labelListName, int classFilter, int requestedProperties, ref uint count, List<LabelInfo> labels, ref int returnCode);

		int ExportLibrary(byte[] callID, string filePath, [MarshalAs(UnmanagedType.U1)] bool allowOverwrite, ref int returnCode);

		int OpenLibrary(string filePath, ushort timeOut, int openInterfaceMode, string password, ref byte[] callID, ref int returnCode);

		/// <summary>
		/// objectCount is passed separately from objectList. Failures come back through errorCount
		/// and as UpdateLibPouError entries in errorDetail, each pairing a ProjectObject with an
		/// int errorCode.
		/// </summary>
		int UpdateLibraryPou(byte[] callID, string libraryPath, uint objectCount, List<ProjectObject> objectList, [MarshalAs(UnmanagedType.U1)] bool updateDependentObjects, ref int errorCount, List<UpdateLibPouError> errorDetail, ref int returnCode);

		int GetLabelAssignment(byte[] callID, string labelName, string objectName, int objectType, ref string labelAssignment, ref string labelClass, ref string labelDataType, ref int returnCode);

		/// <summary>
		/// The dialog variants take a dlgTitle where the password variants take userName and
		/// password.
		/// </summary>
		int CreateNewProjectWithPasswordDialogExt(string projectPath, string dlgTitle, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, uint operationMode, ref byte[] callID, ref int returnCode);

		int OpenProjectWithPasswordDialog(string projectPath, string dlgTitle, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref bool isReadOnly, ref int returnCode);

		int RenameProjectWithPasswordDialog(string projectPath, string dlgTitle, string newProjectName, ushort timeOut, ref int returnCode);

		/// <summary>
		/// The Show methods return nothing beyond returnCode and the int result.
		/// </summary>
		int ShowVerifyProjectDialog(byte[] callID, string projectPath, ref int returnCode);

		int ShowPOUBody(byte[] callID, string pouName, string FBInstanceName, string targetLocation, ref int returnCode);

		int ShowPOULabelList(byte[] callID, string pouName, string labelName, ref int returnCode);

		int ShowSFCActionBody(byte[] callID, string pouName, string actionName, string targetLocation, ref int returnCode);

		int ShowSFCTransitionBody(byte[] callID, string pouName, string transitionName, string targetLocation, ref int returnCode);

		int ShowGlobalLabelList(byte[] callID, string labelListName, string labelName, ref int returnCode);

		int ShowSDT(byte[] callID, string sdtName, string memberName, ref int returnCode);

		int ShowProjectExt(byte[] callID, int showOption, ref int returnCode);

		int ShowCPUParameter(byte[] callID, ref int returnCode);

		int ShowDiagnosticsDialog(byte[] callID, int diagnosticsDialog, ref int returnCode);
		#endregion

		#region Library methods
		int RegisterLibrary(byte[] callID, string filePath, ref int returnCode);

		int UpdateLibrary(byte[] callID, string filePath, ref int returnCode);

		int DeleteLibrary(byte[] callID, string filePath, ref int returnCode);
		#endregion

		#region Connection/Network methods

		/// <summary>
		/// The list queries chain by type: a ProductInfo id from the series list is a uint that
		/// fits GetPlcTypeList's plcSeries, and a type id fits GetLanguageTypeList's plcType.
		/// </summary>
		int GetPlcSeriesList(byte[] callID, ushort timeOut, ref uint plcSeriesSize, List<ProductInfo> plcSeries, ref int returnCode);

		int GetPlcTypeList(byte[] callID, uint plcSeries, ushort timeOut, ref uint plcTypeSize, List<ProductInfo> plcType, ref int returnCode);

		int GetLanguageTypeList(byte[] callID, uint plcType, ushort timeOut, ref uint languageTypeSize, List<ProductInfo> languageType, ref int returnCode);

		/// <summary>
		/// The only method with neither callID nor returnCode; the version comes back through ref
		/// int.
		/// </summary>
		int GetOpenIFVersion(ref int version);

		/// <summary>
		/// Here plcType comes back as a string, unlike the uint plcType of GetPlcType.
		/// </summary>
		int IsPlcOnline(byte[] callID, ref bool isOnline, ref bool isSimulation, ref string plcType, ref int returnCode);

		int MonitorAll(byte[] callID, int monitorAction, ref int returnCode);

		int MonitorPOU(byte[] callID, string pouName, string FBInstanceName, string targetLocation, int monitorAction, ref int returnCode);

		/// <summary>
		/// fileTypes is a uint, like the PlcFileType flags enum, so Program | GlobalLabel
		/// (0x102000) passes by a plain cast. DNaviErrorCode is an error output separate from
		/// returnCode.
		/// </summary>
		int UploadProject(byte[] callID, int driveNo, uint fileTypes, string password, ref int DNaviErrorCode, ref int returnCode);

		int IsSimulation(byte[] callID, ref uint status, ref int returnCode);
		#endregion
	}
}
