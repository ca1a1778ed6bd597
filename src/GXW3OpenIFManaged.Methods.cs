/*
 * Implements the managed interface by forwarding each call to the native member reached through
 * m_pNativeWrapper and returning that member's int result unchanged, with most calls also passing
 * returnCode by ref. The 32-byte project ID crosses the boundary through a stack buffer in one of
 * two directions. Calls that create or open a project or library have the native side write the
 * ID, which is then copied into the caller's array. Every other call that takes callID copies it
 * into the buffer first. Connection structures and returned native arrays are converted by helper
 * methods, and the arrays the native side hands back are freed here after copying.
 */
namespace GalleRex.FA.PLC {
    
    /// <summary>
    /// The members of IGXW3OpenIFManaged, each handed to the native member of the same name.
    /// </summary>
    internal partial class GXW3OpenIFManaged {
        
        /// <summary>
        /// This is the receive-ID shape shared by the calls that get a new ID: the native call
        /// writes the ID into a stack buffer, and the buffer is then copied into the array the
        /// caller passed. The copy helper takes callID by value, so the caller's reference is never
        /// rebound despite the ref. The example passes a 32-byte array and then sends it on to
        /// GetPlcSeriesList, GetPlcType and CloseProject.
        /// </summary>
        public unsafe int CreateNewProject(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref int returnCode) {
            // The buffer exists only until this method returns, which is why the ID has to be
            // copied into managed memory before the return rather than handed back as a pointer.
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->CreateNewProject(projectPath, title, saveType, plcSeries, plcType, languageType, timeOut, openInterfaceMode, callIDNative, ref returnCode);
            // This runs whatever result says, so a failed call still overwrites the caller's array
            // with the buffer's contents.
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// isReadOnly goes to the native call by ref and is written there directly; only the ID
        /// needs copying.
        /// </summary>
        public unsafe int OpenProject(string projectPath, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref bool isReadOnly, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->OpenProject(projectPath, timeOut, openInterfaceMode, callIDNative, ref isReadOnly, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// This is the send-ID shape used by each call that names an open project. The caller's
        /// bytes are copied into a 32-byte stack buffer first, so the native member gets a pointer
        /// to memory the garbage collector cannot move. callID is not ref here because nothing
        /// comes back in it.
        /// </summary>
        public unsafe int CloseProject(byte[] callID, int option, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->CloseProject(callIDNative, option, ref returnCode);
        }

        /// <summary>
        /// Same receive-ID shape as OpenProject, with no timeout or interface mode passed on.
        /// </summary>
        public unsafe int AttachProject(string projectPath, ref byte[] callID, ref bool isReadOnly, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->AttachProject(projectPath, callIDNative, ref isReadOnly, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        public unsafe int SaveProject(byte[] callID, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->SaveProject(callIDNative, ref returnCode);
        }

        /// <summary>
        /// Strings and ints go to the native member unchanged; only the ID is converted.
        /// </summary>
        public unsafe int SaveAsProject(byte[] callID, string newProjectPath, string newTitle, int saveType, int inheritanceRights, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->SaveAsProject(callIDNative, newProjectPath, newTitle, saveType, inheritanceRights, ref returnCode);
        }

        public unsafe int DeleteProject(byte[] callID, string projectPath, bool deleteWorkspaceIfEmpty, ushort timeOut, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->DeleteProject(callIDNative, projectPath, deleteWorkspaceIfEmpty, timeOut, ref returnCode);
        }

        /// <summary>
        /// The project is addressed by path alone, so no ID buffer is set up; unsafe is still
        /// needed because m_pNativeWrapper is a pointer being dereferenced.
        /// </summary>
        public unsafe int RenameProject(string projectPath, string newProjectName, ushort timeOut, ref int returnCode) {
            return m_pNativeWrapper->RenameProject(projectPath, newProjectName, timeOut, ref returnCode);
        }

        /// <summary>
        /// openCount is filled by the native call through ref; nothing here reads or checks it.
        /// </summary>
        public unsafe int IsProjectOpened(string projectPath, ref int openCount, ref int returnCode) {
            return m_pNativeWrapper->IsProjectOpened(projectPath, ref openCount, ref returnCode);
        }

        /// <summary>
        /// Both values come back through ref from the native call; the example hands the plcSeries
        /// value received here to GetPlcTypeList.
        /// </summary>
        public unsafe int GetPlcType(byte[] callID, ref uint plcType, ref uint plcSeries, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetPlcType(callIDNative, ref plcType, ref plcSeries, ref returnCode);
        }

        /// <summary>
        /// The connection crosses as a native structure, so this method converts in the outward
        /// direction, as SetDefaultConnection does inward.
        /// </summary>
        public unsafe int GetDefaultConnection(byte[] callID, ref ConnectionInfo connectionInfo, ref string connectionName, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            // This is left unassigned on the stack; the native call fills it through its address,
            // and it is gone once the method returns.
            _ST_CONNECTION_INFO connectionInfoNative;
            int result = m_pNativeWrapper->GetDefaultConnection(callIDNative, &connectionInfoNative, ref connectionName, ref returnCode);
            // This is converted into the caller's ConnectionInfo whatever result says, so on
            // failure connectionInfo still receives whatever the structure then holds.
            CopyNativeConnectionToManaged(&connectionInfoNative, ref connectionInfo);
            return result;
        }

        public unsafe int SetDefaultConnection(byte[] callID, ConnectionInfo connectionInfo, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            _ST_CONNECTION_INFO connectionInfoNative;
            // This must run before the native call, which reads the structure through its address;
            // that address is valid only while this method runs.
            CopyManagedConnectionToNative(connectionInfo, &connectionInfoNative);
            return m_pNativeWrapper->SetDefaultConnection(callIDNative, &connectionInfoNative, ref returnCode);
        }

        public unsafe int DeleteProjectViewObject(byte[] callID, string objectName, int objectType, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->DeleteProjectViewObject(callIDNative, objectName, objectType, ref returnCode);
        }

        /// <summary>
        /// exportErrors is written by the native call through ref, and this wrapper does not
        /// inspect it; the other export methods below treat it the same way.
        /// </summary>
        public unsafe int ExportProjectXml(byte[] callID, string exportFilePath, bool format, ref int exportErrors, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ExportProjectXml(callIDNative, exportFilePath, format, ref exportErrors, ref returnCode);
        }

        public unsafe int ExportObjectXml(byte[] callID, string exportFilePath, bool format, string objectName, int objectType, ref int exportErrors, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ExportObjectXml(callIDNative, exportFilePath, format, objectName, objectType, ref exportErrors, ref returnCode);
        }

        public unsafe int ImportProjectXml(byte[] callID, string importFilePath, int importFlags, int importMode, string reservedForFutureUse, ref int importErrors, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ImportProjectXml(callIDNative, importFilePath, importFlags, importMode, reservedForFutureUse, ref importErrors, ref returnCode);
        }

        public unsafe int ExportProjectXmlExt(byte[] callID, string exportFilePath, bool format, int exportMode, ref int exportErrors, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ExportProjectXmlExt(callIDNative, exportFilePath, format, exportMode, ref exportErrors, ref returnCode);
        }

        public unsafe int ExportObjectXmlExt(byte[] callID, string exportFilePath, bool format, string objectName, int objectType, int exportMode, ref int exportErrors, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ExportObjectXmlExt(callIDNative, exportFilePath, format, objectName, objectType, exportMode, ref exportErrors, ref returnCode);
        }

        /// <summary>
        /// Same receive-ID shape as CreateNewProject, with userName, password and operationMode
        /// forwarded as given.
        /// </summary>
        public unsafe int CreateNewProjectWithPasswordExt(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, string userName, string password, uint operationMode, ref byte[] callID, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->CreateNewProjectWithPasswordExt(projectPath, title, saveType, plcSeries, plcType, languageType, timeOut, openInterfaceMode, userName, password, operationMode, callIDNative, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// This is the receive-ID shape with credentials; isReadOnly and the ID come back as in
        /// OpenProject.
        /// </summary>
        public unsafe int OpenProjectWithPassword(string projectPath, ushort timeOut, int openInterfaceMode, string userName, string password, ref byte[] callID, ref bool isReadOnly, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->OpenProjectWithPassword(projectPath, timeOut, openInterfaceMode, userName, password, callIDNative, ref isReadOnly, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// The ID is only sent; this call returns no new ID even though it takes a newProjectPath.
        /// </summary>
        public unsafe int ChangePlcTypeExt(byte[] callID, uint plcSeries, uint plcType, uint operationMode, string userName, string password, string newProjectPath, bool overwrite, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ChangePlcTypeExt(callIDNative, plcSeries, plcType, operationMode, userName, password, newProjectPath, overwrite, ref returnCode);
        }

        public unsafe int RenameObject(byte[] callID, string objectName, int objectType, string newObjectName, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->RenameObject(callIDNative, objectName, objectType, newObjectName, ref returnCode);
        }

        /// <summary>
        /// isModified here, and isCompiled in the next method, come straight from the native call
        /// through ref.
        /// </summary>
        public unsafe int IsProjectModified(byte[] callID, ref bool isModified, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->IsProjectModified(callIDNative, ref isModified, ref returnCode);
        }

        public unsafe int IsProjectCompiled(byte[] callID, ref bool isCompiled, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->IsProjectCompiled(callIDNative, ref isCompiled, ref returnCode);
        }

        /// <summary>
        /// The three counters are written only by the native call; the wrapper does not touch them
        /// before or after.
        /// </summary>
        public unsafe int BuildProject(byte[] callID, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->BuildProject(callIDNative, ref error, ref warning, ref checkWarning, ref returnCode);
        }

        /// <summary>
        /// This takes the same counters as BuildProject, plus labelAssignmentType and checkProgram,
        /// which are forwarded unchanged.
        /// </summary>
        public unsafe int RebuildProject(byte[] callID, int labelAssignmentType, bool checkProgram, ref uint error, ref uint warning, ref uint checkWarning, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->RebuildProject(callIDNative, labelAssignmentType, checkProgram, ref error, ref warning, ref checkWarning, ref returnCode);
        }

        /// <summary>
        /// plcTypeString is a managed string passed by ref straight to the native member; the
        /// example prints it after reopening the project.
        /// </summary>
        public unsafe int GetPlcTypeString(byte[] callID, ref string plcTypeString, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetPlcTypeString(callIDNative, ref plcTypeString, ref returnCode);
        }

        /// <summary>
        /// The managed list goes to the native member as is, and filling it is left to that member.
        /// Unlike the ProductInfo lists, no native array passes through this method and nothing is
        /// freed. count comes back through ref.
        /// </summary>
        public unsafe int GetGlobalLabelListNames(byte[] callID, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetGlobalLabelListNames(callIDNative, ref count, objectNames, ref returnCode);
        }

        public unsafe int GetSDTNames(byte[] callID, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetSDTNames(callIDNative, ref count, objectNames, ref returnCode);
        }

        /// <summary>
        /// pouType is forwarded unchanged; the list and count work as in GetGlobalLabelListNames.
        /// </summary>
        public unsafe int GetPOUNames(byte[] callID, int pouType, ref uint count, System.Collections.Generic.List<string> objectNames, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetPOUNames(callIDNative, pouType, ref count, objectNames, ref returnCode);
        }

        /// <summary>
        /// The LabelInfo list is handed over directly like the name lists; labelListType,
        /// classFilter and requestedProperties are forwarded without checks.
        /// </summary>
        public unsafe int GetLabels(byte[] callID, int labelListType, string labelListName, int classFilter, int requestedProperties, ref uint count, System.Collections.Generic.List<LabelInfo> labels, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetLabels(callIDNative, labelListType, labelListName, classFilter, requestedProperties, ref count, labels, ref returnCode);
        }

        public unsafe int ExportLibrary(byte[] callID, string filePath, bool allowOverwrite, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ExportLibrary(callIDNative, filePath, allowOverwrite, ref returnCode);
        }

        /// <summary>
        /// This is the only receive-ID call that takes a password but no user name; the ID is
        /// copied out as in CreateNewProject.
        /// </summary>
        public unsafe int OpenLibrary(string filePath, ushort timeOut, int openInterfaceMode, string password, ref byte[] callID, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->OpenLibrary(filePath, timeOut, openInterfaceMode, password, callIDNative, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// Directions are mixed here: objectList goes in as a managed list, while the error details
        /// come back as a native block that is converted and then freed, as in GetPlcSeriesList.
        /// </summary>
        public unsafe int UpdateLibraryPou(byte[] callID, string libraryPath, uint objectCount, System.Collections.Generic.List<ProjectObject> objectList, bool updateDependentObjects, ref int errorCount, System.Collections.Generic.List<UpdateLibPouError> errorDetail, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            // The pointer starts as null and is passed by address, so the native call can store a
            // pointer to the block it produces.
            _ST_UPDATELIBPOU_ERROR* errorDetailNative = null;
            int result = m_pNativeWrapper->UpdateLibraryPou(callIDNative, libraryPath, objectCount, objectList, updateDependentObjects, ref errorCount, &errorDetailNative, ref returnCode);
            // errorCount, as written by the native call, is passed as the number of block entries
            // to convert; if it comes back as 2, two entries are converted into errorDetail.
            CopyNativeUpdateLibPouErrorToManaged(errorCount, errorDetailNative, errorDetail);
            // The block is freed only after the conversion above has read it; freeing it first
            // would leave the conversion reading released memory.
            Module1.delete(((void*)errorDetailNative));
            return result;
        }

        /// <summary>
        /// Three strings come back through ref from the native call.
        /// </summary>
        public unsafe int GetLabelAssignment(byte[] callID, string labelName, string objectName, int objectType, ref string labelAssignment, ref string labelClass, ref string labelDataType, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->GetLabelAssignment(callIDNative, labelName, objectName, objectType, ref labelAssignment, ref labelClass, ref labelDataType, ref returnCode);
        }

        /// <summary>
        /// Unlike CreateNewProjectWithPasswordExt, this takes a dlgTitle but no userName or
        /// password; the ID comes back the same way.
        /// </summary>
        public unsafe int CreateNewProjectWithPasswordDialogExt(string projectPath, string dlgTitle, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, uint operationMode, ref byte[] callID, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->CreateNewProjectWithPasswordDialogExt(projectPath, dlgTitle, title, saveType, plcSeries, plcType, languageType, timeOut, openInterfaceMode, operationMode, callIDNative, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// Dialog counterpart of OpenProjectWithPassword: it takes a dlgTitle in place of userName
        /// and password.
        /// </summary>
        public unsafe int OpenProjectWithPasswordDialog(string projectPath, string dlgTitle, ushort timeOut, int openInterfaceMode, ref byte[] callID, ref bool isReadOnly, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            int result = m_pNativeWrapper->OpenProjectWithPasswordDialog(projectPath, dlgTitle, timeOut, openInterfaceMode, callIDNative, ref isReadOnly, ref returnCode);
            CopyNativeIdToManaged(callIDNative, callID);
            return result;
        }

        /// <summary>
        /// Like RenameProject, this works by path with no ID buffer.
        /// </summary>
        public unsafe int RenameProjectWithPasswordDialog(string projectPath, string dlgTitle, string newProjectName, ushort timeOut, ref int returnCode) {
            return m_pNativeWrapper->RenameProjectWithPasswordDialog(projectPath, dlgTitle, newProjectName, timeOut, ref returnCode);
        }

        /// <summary>
        /// This method and each Show method down to ShowDiagnosticsDialog use the send-ID shape and
        /// forward their names and options unchanged.
        /// </summary>
        public unsafe int ShowVerifyProjectDialog(byte[] callID, string projectPath, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowVerifyProjectDialog(callIDNative, projectPath, ref returnCode);
        }

        public unsafe int ShowPOUBody(byte[] callID, string pouName, string FBInstanceName, string targetLocation, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowPOUBody(callIDNative, pouName, FBInstanceName, targetLocation, ref returnCode);
        }

        public unsafe int ShowPOULabelList(byte[] callID, string pouName, string labelName, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowPOULabelList(callIDNative, pouName, labelName, ref returnCode);
        }

        public unsafe int ShowSFCActionBody(byte[] callID, string pouName, string actionName, string targetLocation, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowSFCActionBody(callIDNative, pouName, actionName, targetLocation, ref returnCode);
        }

        public unsafe int ShowSFCTransitionBody(byte[] callID, string pouName, string transitionName, string targetLocation, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowSFCTransitionBody(callIDNative, pouName, transitionName, targetLocation, ref returnCode);
        }

        public unsafe int ShowGlobalLabelList(byte[] callID, string labelListName, string labelName, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowGlobalLabelList(callIDNative, labelListName, labelName, ref returnCode);
        }

        public unsafe int ShowSDT(byte[] callID, string sdtName, string memberName, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowSDT(callIDNative, sdtName, memberName, ref returnCode);
        }

        public unsafe int ShowProjectExt(byte[] callID, int showOption, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowProjectExt(callIDNative, showOption, ref returnCode);
        }

        public unsafe int ShowCPUParameter(byte[] callID, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowCPUParameter(callIDNative, ref returnCode);
        }

        public unsafe int ShowDiagnosticsDialog(byte[] callID, int diagnosticsDialog, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->ShowDiagnosticsDialog(callIDNative, diagnosticsDialog, ref returnCode);
        }

        /// <summary>
        /// RegisterLibrary, UpdateLibrary and DeleteLibrary differ only in the native member they
        /// call; each sends the ID and a file path.
        /// </summary>
        public unsafe int RegisterLibrary(byte[] callID, string filePath, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->RegisterLibrary(callIDNative, filePath, ref returnCode);
        }

        public unsafe int UpdateLibrary(byte[] callID, string filePath, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->UpdateLibrary(callIDNative, filePath, ref returnCode);
        }

        public unsafe int DeleteLibrary(byte[] callID, string filePath, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->DeleteLibrary(callIDNative, filePath, ref returnCode);
        }

        /// <summary>
        /// This is the receive-array shape shared with GetPlcTypeList and GetLanguageTypeList. The
        /// native call stores a pointer to an array of entries and writes its length; this method
        /// then converts the entries into the caller's list and frees the array.
        /// </summary>
        public unsafe int GetPlcSeriesList(byte[] callID, ushort timeOut, ref uint plcSeriesSize, System.Collections.Generic.List<ProductInfo> plcSeries, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            // The pointer is null before the call; the native member receives its address and
            // stores the array pointer there.
            ST_PRODUCT_INFO* plcSeriesNative = null;
            int result = m_pNativeWrapper->GetPlcSeriesList(callIDNative, timeOut, ref plcSeriesSize, &plcSeriesNative, ref returnCode);
            // plcSeriesSize, as written by the native call, is passed as the number of entries to
            // convert; if it comes back as 3, three ST_PRODUCT_INFO entries are converted into
            // plcSeries.
            CopyNativeProductInfoToManaged(plcSeriesSize, plcSeriesNative, plcSeries);
            // The array is freed after the conversion and whatever result says, since its entries
            // have been read out by then.
            Module1.delete(((void*)plcSeriesNative));
            return result;
        }

        /// <summary>
        /// plcSeries is forwarded as the series argument, and the example passes the value
        /// GetPlcType returned; conversion and freeing follow GetPlcSeriesList.
        /// </summary>
        public unsafe int GetPlcTypeList(byte[] callID, uint plcSeries, ushort timeOut, ref uint plcTypeSize, System.Collections.Generic.List<ProductInfo> plcType, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            ST_PRODUCT_INFO* plcTypeNative = null;
            int result = m_pNativeWrapper->GetPlcTypeList(callIDNative, plcSeries, timeOut, ref plcTypeSize, &plcTypeNative, ref returnCode);
            CopyNativeProductInfoToManaged(plcTypeSize, plcTypeNative, plcType);
            Module1.delete(((void*)plcTypeNative));
            return result;
        }

        /// <summary>
        /// Same as GetPlcTypeList, but keyed by plcType instead of a series.
        /// </summary>
        public unsafe int GetLanguageTypeList(byte[] callID, uint plcType, ushort timeOut, ref uint languageTypeSize, System.Collections.Generic.List<ProductInfo> languageType, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            ST_PRODUCT_INFO* languageTypeNative = null;
            int result = m_pNativeWrapper->GetLanguageTypeList(callIDNative, plcType, timeOut, ref languageTypeSize, &languageTypeNative, ref returnCode);
            CopyNativeProductInfoToManaged(languageTypeSize, languageTypeNative, languageType);
            Module1.delete(((void*)languageTypeNative));
            return result;
        }

        /// <summary>
        /// This takes neither an ID nor returnCode; the version comes back through ref.
        /// </summary>
        public unsafe int GetOpenIFVersion(ref int version) {
            return m_pNativeWrapper->GetOpenIFVersion(ref version);
        }

        /// <summary>
        /// Three results come back through ref; plcType here is a string, unlike the uint plcType
        /// of GetPlcType.
        /// </summary>
        public unsafe int IsPlcOnline(byte[] callID, ref bool isOnline, ref bool isSimulation, ref string plcType, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->IsPlcOnline(callIDNative, ref isOnline, ref isSimulation, ref plcType, ref returnCode);
        }

        public unsafe int MonitorAll(byte[] callID, int monitorAction, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->MonitorAll(callIDNative, monitorAction, ref returnCode);
        }

        public unsafe int MonitorPOU(byte[] callID, string pouName, string FBInstanceName, string targetLocation, int monitorAction, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->MonitorPOU(callIDNative, pouName, FBInstanceName, targetLocation, monitorAction, ref returnCode);
        }

        /// <summary>
        /// DNaviErrorCode is a second error value, written through ref beside returnCode; the
        /// wrapper passes both back untouched.
        /// </summary>
        public unsafe int UploadProject(byte[] callID, int driveNo, uint fileTypes, string password, ref int DNaviErrorCode, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->UploadProject(callIDNative, driveNo, fileTypes, password, ref DNaviErrorCode, ref returnCode);
        }

        /// <summary>
        /// status comes back as a uint through ref, while IsPlcOnline reports simulation as a bool.
        /// </summary>
        public unsafe int IsSimulation(byte[] callID, ref uint status, ref int returnCode) {
            byte* callIDNative = stackalloc byte[32];
            CopyManagedIdToNative(callID, callIDNative);
            return m_pNativeWrapper->IsSimulation(callIDNative, ref status, ref returnCode);
        }
    }
}
