// Stand-in for the native side: the modelled tool's windows and dialogs, and the simulated PLC.
namespace GalleRex.FA.PLC {

    internal unsafe partial struct GXW3OpenIFNative {

        internal int ShowVerifyProjectDialog(byte* callID, string projectPath, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowPOUBody(byte* callID, string pouName, string FBInstanceName, string targetLocation, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowPOULabelList(byte* callID, string pouName, string labelName, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowSFCActionBody(byte* callID, string pouName, string actionName, string targetLocation, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowSFCTransitionBody(byte* callID, string pouName, string transitionName, string targetLocation, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowGlobalLabelList(byte* callID, string labelListName, string labelName, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowSDT(byte* callID, string sdtName, string memberName, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowProjectExt(byte* callID, int showOption, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowCPUParameter(byte* callID, ref int returnCode) => throw new System.NotImplementedException();

        internal int ShowDiagnosticsDialog(byte* callID, int diagnosticsDialog, ref int returnCode) => throw new System.NotImplementedException();

        internal int CreateNewProjectWithPasswordDialogExt(string projectPath, string dlgTitle, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, uint operationMode, byte* callID, ref int returnCode) => throw new System.NotImplementedException();

        internal int OpenProjectWithPasswordDialog(string projectPath, string dlgTitle, ushort timeOut, int openInterfaceMode, byte* callID, ref bool isReadOnly, ref int returnCode) => throw new System.NotImplementedException();

        internal int RenameProjectWithPasswordDialog(string projectPath, string dlgTitle, string newProjectName, ushort timeOut, ref int returnCode) => throw new System.NotImplementedException();

        internal int IsPlcOnline(byte* callID, ref bool isOnline, ref bool isSimulation, ref string plcType, ref int returnCode) => throw new System.NotImplementedException();

        internal int IsSimulation(byte* callID, ref uint status, ref int returnCode) => throw new System.NotImplementedException();

        internal int MonitorAll(byte* callID, int monitorAction, ref int returnCode) => throw new System.NotImplementedException();

        internal int MonitorPOU(byte* callID, string pouName, string FBInstanceName, string targetLocation, int monitorAction, ref int returnCode) => throw new System.NotImplementedException();

        internal int UploadProject(byte* callID, int driveNo, uint fileTypes, string password, ref int DNaviErrorCode, ref int returnCode) => throw new System.NotImplementedException();

    }
}
