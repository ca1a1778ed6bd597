/*
 * Defines the result codes, option flags and connection structs used with the managed interface.
 * The connection structs are the values GXW3OpenIFManaged copies into and out of its packed native
 * record.
 */
namespace GalleRex.FA.PLC {
    using System;

    /// <summary>
    /// Success is 0, Failed is -200 and Internal is -999. Every other member is positive: Unknown
    /// is 4096 and the rest lie between 4097 and 40991.
    /// </summary>
    public enum ErrorCodes : int {
        FileNotExist = 40991,
        NotExistSymbolicInfoOnPlc = 40990,
        DNaviError = 40981,
        CreateFbFunFailed = 40977,
        ProjectNotBuilt = 20994,
        ChangePlcTypeFailed = 16640,
        ObjectNameExists = 16391,
        ObjectNameInvalid = 16390,
        UnitLabelFbProtected = 16389,
        DeleteObjectNotFound = 16388,
        SystemLableProtected = 16387,
        AccessDenied = 16386,
        DeletePartlyFailed = 16385,
        DeleteObjectFailed = 16384,
        NameOrPasswordMismatch = 12289,
        AuthenticationIsIncomplete = 12288,
        VerifyCanceled = 8448,
        GetLabelAssignFailed = 7168,
        DependencyFbPropertyMismatch = 6939,
        FbPropertyMismatch = 6938,
        DependencyGlobalLabelListWithFbInstanceCalledFromLadderSfc = 6937,
        GlobalLabelListWithFbInstanceCalledFromLadderSfc = 6936,
        DependencyFbInGlobalLabelList = 6935,
        FbInGlobalLabelList = 6934,
        DependencyFbFunInLadderSfcPou = 6933,
        FbFunInLadderSfcPou = 6932,
        DependencyLadderSfcPou = 6931,
        LadderSfcPou = 6930,
        UpdateLibraryPouFailed = 6929,
        NothingToUpdate = 6928,
        DeleteLibraryFailed = 6912,
        LibraryNotRegistered = 6897,
        UpdateLibraryFailed = 6896,
        LibraryAlreadyRegistered = 6882,
        MaxLibraryCountExceeded = 6881,
        RegisterLibraryFailed = 6880,
        IncorrectLibraryPassword = 6865,
        OpenLibraryFailed = 6864,
        ProjectContainsProtectedData = 6852,
        ProjectContainsProcessControlFb = 6851,
        ProjectContainsUnitFb = 6850,
        LibraryAlreadyExists = 6849,
        ExportLibraryFailed = 6848,
        MonitorActionFailed = 6832,
        ProjectBuildLabelAssignmentRetainUnapplicable = 6822,
        ProjectBuildRebuildRequiredCanRetain = 6821,
        ProjectBuildRebuildRequired = 6820,
        ProjectBuildCheckCanceledWarningLimit = 6819,
        ProjectBuildCanceledErrorWarningLimit = 6818,
        ProjectBuildCanceledByUser = 6817,
        ProjectBuildFailed = 6816,
        NotAvailable = 6660,
        NotAvailableInHideMode = 6659,
        MaxWindowsCountExceeded = 6658,
        FbInstanceNotFound = 6657,
        LabelNotFound = 6656,
        InvalidXmlFile = 6405,
        UnsupportedImportMode = 6404,
        ImportCanceled = 6403,
        ObjectNotFound = 6402,
        ObjectsSkipped = 6401,
        PathInvalid = 6400,
        PasswordLockout = 6146,
        FilePasswordFailed = 6145,
        SdCardIsNotInserted	= 6144,
        GetDataFailed = 5888,
        SaveProjectFailed = 5632,
        CloseProjectFailed = 5376,
        DeleteProjectFailed = 5120,
        AttachProjectFailed = 4864,
        ProfileNotExist = 4613,
        LoginFailed = 4612,
        NotSupportProject = 4611,
        ProjectFileNotExist = 4610,
        GetProjectAccessModeFailed = 4609,
        OpenProjectFailed = 4608,
        AuthenticationCanceled = 4356,
        ProjectNameIsEmpty = 4354,
        ProjectFileAlreadyExist = 4353,
        CreateProjectFailed = 4352,
        Gxw3IsHidden = 4115,
        AuthenticationNotAdmin = 4114,
        DisableOperation = 4113,
        InvalidPlcType = 4112,
        InvalidPlcSeries = 4111,
        NotSupportParameterVersion = 4110,
        UnsupportPlc = 4109,
        ProhibitionCharUse = 4107,
        MaxLengthOver = 4106,
        ProjectIsNotOpened = 4105,
        Gxw3IsNotHidden = 4104,
        Gxw3IsBusy = 4103,
        Gxw3NotResponse = 4102,
        IsNotEnoughMemory = 4101,
        TimeOut = 4100,
        NotCreateGxw3Process = 4099,
        NotFoundGxw3InstallPath = 4098,
        NotSupportArgument = 4097,
        Failed = -200,
        Success = 0,
        Internal = -999,
        Unknown = 4096
    }

    /// <summary>
    /// Marked Flags, so members are separate bits and can be combined. For example, Save | Quit =
    /// 3, and OnlyHidden is 4.
    /// </summary>
    [System.Flags]
    public enum CloseOption : int {
        Save = 0x0001,
        Quit = 0x0002,
        OnlyHidden = 0x0004
    }

    public enum BuildLabel : int {
        AllocationRetain = 0x0001,
        AllocationReassignment = 0x0002
    }

    public enum DiagnosticsDialog : int {
        SystemMonitor = 0X0000,
        Module = 0X0001,
        Ethernet = 0X0002,
        CcLinkIeControlOptical = 0X0003,
        CcLinkIeControlTwistedPair = 0X0004,
        CcLinkIeField = 0X0005,
        Melsecnet = 0X0006,
        CcLink = 0X0007,
    }

    /// <summary>
    /// DataMemory is 4 and SdMemoryCard is 2. No member has the value 0, so default(DriveNumber) is
    /// not a named drive.
    /// </summary>
    public enum DriveNumber : int {
        DataMemory = 0x04,
        SdMemoryCard = 0x02,
    }

    /// <summary>
    /// The field order follows the native record written by CopyManagedConnectionToNative, which
    /// stores ushort fields as 2 bytes and int fields as 4 at packed offsets from 48 onward. The
    /// struct is copied field by field, so its own in-memory layout does not matter.
    /// </summary>
    public struct ConnectionCommonData {
        public UInt16 cpuSeries;
        public UInt16 aboutCpuType;
        public UInt16 compIF;
        public Int32 portType;
        public Int32 macMode;
        public Int32 compCom;
        public Int32 compBoard;
        public Int32 compBaudRate;
        public Int32 compSSCChNo;
        public Int32 compNetwork;
        public Int32 compStation;
        public Int32 etherPrtcl;
        public Int32 boardType;
        public UInt16 PCIF;
        public Int32 cpuMode;
        public Int32 PCNetwork;
        public Int32 PCStation;
        public UInt16 PCUnit;
        public Int32 PCParity;
        public Int32 PCSumCheck;
        public Int32 PCIPAddrType;
        /// <summary>
        /// Needs at least four elements when copied to native. Reading back replaces it with a new
        /// four-element array.
        /// </summary>
        public Int32[] IPAddr;
        /// <summary>
        /// Copied with its terminator into a 200-byte native block at offset 138, of which at most
        /// the first 100 bytes are written.
        /// </summary>
        public String host;
        public Int32 portNo;
        public Int32 etherPortType;
        public Int32 etherNetNo;
        public Int32 etherStaNo;
        public Int32 paramCnv;
        public Int32 A6TELCnv;

        public UInt16 netKind;
        public UInt16 netKind2;
        public Int32 netStartIO;
        public Int32 netStartIO2;
        public Int32 netNetwork;
        public Int32 netStation;
        public Int32 net2Network;
        public Int32 net2Station;

        public Int32 multiCpuStatus;
        public Int32 multiCpuNum;
        public Int32 timeSelfSta;
        public Int32 dlgOpenMode;
        public Int32 retryTimes;
        public Int32 gotMode;
        public Int32 serialSetupParity;
        public Int32 serialSetupDataBits;
        public Int32 serialSetupStopBits;
        public Int32 etherTimeout;
        public Int32 redundantCpuStatus;
        public Int32 redundantCpuMode;
        public Int32 GOTF900TransparentMode;
        public Int32 GOT1000TransparentMode;
        public Int32 GOT1000TransparentMode_FX;
    };

    /// <summary>
    /// As a value type, it is copied along with all its nested structs when passed by value, which
    /// is why the native-to-managed copy takes it by ref.
    /// </summary>
    public struct ConnectionInfo {
        public ObjID connectionID;
        public ConnectionCommonData connectionCommonData;
        public ConnectionProperty connectionProperty;
    };

    public struct ConnectionProperty {
        public ConnectionPropertyBin propertyBin;
        /// <summary>
        /// Eleven strings go to native, one per 512-byte slot, and null skips all the slots. The
        /// read path always produces a new 11-element array.
        /// </summary>
        public String[] propertyStrArray;
    };

    /// <summary>
    /// lastUpdate is stored as eight consecutive ushorts at offsets 450 to 465, followed by these
    /// four ints at 466 to 481.
    /// </summary>
    public struct ConnectionPropertyBin {
        public UpdateTime lastUpdate;
        public Int32 activeRoute;
        public Int32 systemImageID;
        public Int32 relayStationCpuSeries;
        public Int32 targetStationCpuSeries;
    }

}
