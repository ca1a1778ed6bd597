// Stand-in for the native side: the modelled tool's windows, which write to standard output, its
// password dialogs, which read standard input, and a simulated PLC in the same process.
using System.Linq;
using System.Xml.Linq;

namespace GalleRex.FA.PLC {

	internal unsafe partial struct GXW3OpenIFNative {

		/// <summary>
		/// The simulated PLC: the copy of a project that MonitorAll wrote to it; it runs once it holds one.
		/// </summary>
		static XElement Plc;

		/// <summary>
		/// The project that a window shows; null, with returnCode set, when it is not open or hidden.
		/// </summary>
		static Project Window(byte* callID, ref int returnCode) {
			Project project = Find(callID);
			returnCode = (int)(project == null ? ErrorCodes.ProjectIsNotOpened : project.Hidden ? ErrorCodes.NotAvailableInHideMode : ErrorCodes.Success);
			return returnCode == (int)ErrorCodes.Success ? project : null;
		}

		static void WriteLabels(XElement owner) {
			foreach (XElement label in owner.Elements("Label")) {
				System.Console.WriteLine($"{Attr(owner, "Name")}.{Attr(label, "Name")} {Attr(label, "Class")} {Attr(label, "DataType")} {Attr(label, "Assignment")}");
			}
		}

		internal int ShowVerifyProjectDialog(byte* callID, string projectPath, ref int returnCode) {
			if (Window(callID, ref returnCode) is not Project project) return (int)ErrorCodes.Failed;
			if (!System.IO.File.Exists(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileNotExist);
			XElement file = XElement.Load(projectPath);
			foreach (string name in project.Xml.Elements("Object").Concat(file.Elements("Object")).Select(element => Attr(element, "Name")).Distinct()) {
				if (!XNode.DeepEquals(Object(project.Xml, name, 0), Object(file, name, 0))) System.Console.WriteLine($"{name} differs");
			}
			return Ok(ref returnCode);
		}

		internal int ShowPOUBody(byte* callID, string pouName, string FBInstanceName, string targetLocation, ref int returnCode) {
			if (Window(callID, ref returnCode) is not Project project) return (int)ErrorCodes.Failed;
			XElement pou = Object(project.Xml, pouName, Pou);
			if (pou == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			if (!string.IsNullOrEmpty(FBInstanceName)) {
				XElement instance = Label(pou, FBInstanceName);
				pou = instance == null ? null : Object(project.Xml, Attr(instance, "DataType"), (int)ObjectType.PouFb);
				if (pou == null) return Fail(ref returnCode, ErrorCodes.FbInstanceNotFound);
			}
			System.Console.WriteLine($"{Attr(pou, "Name")}: {Attr(pou, "Body")}");
			return Ok(ref returnCode);
		}

		internal int ShowSFCActionBody(byte* callID, string pouName, string actionName, string targetLocation, ref int returnCode) =>
			ShowPart(callID, pouName, "Action", actionName, ref returnCode);

		internal int ShowSFCTransitionBody(byte* callID, string pouName, string transitionName, string targetLocation, ref int returnCode) =>
			ShowPart(callID, pouName, "Transition", transitionName, ref returnCode);

		static int ShowPart(byte* callID, string pouName, string part, string partName, ref int returnCode) {
			if (Window(callID, ref returnCode) is not Project project) return (int)ErrorCodes.Failed;
			XElement element = Object(project.Xml, pouName, Pou)?.Elements(part).FirstOrDefault(candidate => Attr(candidate, "Name") == partName);
			if (element == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			System.Console.WriteLine($"{pouName}.{partName}: {element.Value}");
			return Ok(ref returnCode);
		}

		internal int ShowPOULabelList(byte* callID, string pouName, string labelName, ref int returnCode) =>
			ShowLabels(callID, pouName, Pou, labelName, ref returnCode);

		internal int ShowGlobalLabelList(byte* callID, string labelListName, string labelName, ref int returnCode) =>
			ShowLabels(callID, labelListName, (int)ObjectType.GlobalLabel, labelName, ref returnCode);

		internal int ShowSDT(byte* callID, string sdtName, string memberName, ref int returnCode) =>
			ShowLabels(callID, sdtName, (int)ObjectType.Sdt, memberName, ref returnCode);

		static int ShowLabels(byte* callID, string objectName, int objectType, string labelName, ref int returnCode) {
			if (Window(callID, ref returnCode) is not Project project) return (int)ErrorCodes.Failed;
			XElement owner = Object(project.Xml, objectName, objectType);
			if (owner == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			if (!string.IsNullOrEmpty(labelName) && Label(owner, labelName) == null) return Fail(ref returnCode, ErrorCodes.LabelNotFound);
			WriteLabels(owner);
			return Ok(ref returnCode);
		}

		internal int ShowProjectExt(byte* callID, int showOption, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (!project.Hidden) return Fail(ref returnCode, ErrorCodes.Gxw3IsNotHidden);
			project.Hidden = false;
			System.Console.WriteLine(Attr(project.Xml, "Title"));
			return Ok(ref returnCode);
		}

		internal int ShowCPUParameter(byte* callID, ref int returnCode) => ShowPage(callID, "CPU", ref returnCode);

		internal int ShowDiagnosticsDialog(byte* callID, int diagnosticsDialog, ref int returnCode) =>
			ShowPage(callID, $"{(DiagnosticsDialog)diagnosticsDialog}, simulation {(Plc == null ? SimulationStatus.Stopped : SimulationStatus.Running)}", ref returnCode);

		static int ShowPage(byte* callID, string page, ref int returnCode) {
			if (Window(callID, ref returnCode) is not Project project) return (int)ErrorCodes.Failed;
			System.Console.WriteLine($"{page}: {TypeName(project.Xml)}");
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Writes the dialog's title, then reads a user name line and a password line.
		/// </summary>
		static bool Ask(string dlgTitle, out string userName, out string password) {
			System.Console.WriteLine(dlgTitle);
			userName = System.Console.ReadLine();
			password = System.Console.ReadLine();
			return password != null;
		}

		internal int CreateNewProjectWithPasswordDialogExt(string projectPath, string dlgTitle, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, uint operationMode, byte* callID, ref int returnCode) =>
			!Ask(dlgTitle, out string userName, out string password) ? Fail(ref returnCode, ErrorCodes.AuthenticationCanceled)
			: CreateNewProjectWithPasswordExt(projectPath, title, saveType, plcSeries, plcType, languageType, timeOut, openInterfaceMode, userName, password, operationMode, callID, ref returnCode);

		internal int OpenProjectWithPasswordDialog(string projectPath, string dlgTitle, ushort timeOut, int openInterfaceMode, byte* callID, ref bool isReadOnly, ref int returnCode) =>
			!Ask(dlgTitle, out string userName, out string password) ? Fail(ref returnCode, ErrorCodes.AuthenticationCanceled)
			: OpenProjectWithPassword(projectPath, timeOut, openInterfaceMode, userName, password, callID, ref isReadOnly, ref returnCode);

		internal int RenameProjectWithPasswordDialog(string projectPath, string dlgTitle, string newProjectName, ushort timeOut, ref int returnCode) =>
			!Ask(dlgTitle, out string userName, out string password) ? Fail(ref returnCode, ErrorCodes.AuthenticationCanceled)
			: Rename(projectPath, newProjectName, userName, password, ref returnCode);

		internal int IsPlcOnline(byte* callID, ref bool isOnline, ref bool isSimulation, ref string plcType, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			isOnline = project.Online;
			isSimulation = Plc != null;
			plcType = Plc == null ? "" : TypeName(Plc);
			return Ok(ref returnCode);
		}

		internal int IsSimulation(byte* callID, ref uint status, ref int returnCode) {
			if (Find(callID) == null) return NotOpened(ref returnCode);
			status = (uint)(Plc == null ? SimulationStatus.Stopped : SimulationStatus.Running);
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Start writes a copy of the built project to the simulator and puts the project online; Stop
		/// takes it offline.
		/// </summary>
		internal int MonitorAll(byte* callID, int monitorAction, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (monitorAction == (int)MonitorAction.Stop && !project.Online) return Fail(ref returnCode, ErrorCodes.MonitorActionFailed);
			if (monitorAction == (int)MonitorAction.Start && !project.Compiled) return Fail(ref returnCode, ErrorCodes.ProjectNotBuilt);
			if (monitorAction == (int)MonitorAction.Start) Plc = new XElement(project.Xml);
			project.Online = monitorAction == (int)MonitorAction.Start;
			return Ok(ref returnCode);
		}

		internal int MonitorPOU(byte* callID, string pouName, string FBInstanceName, string targetLocation, int monitorAction, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (!project.Online) return Fail(ref returnCode, ErrorCodes.MonitorActionFailed);
			XElement pou = Object(Plc, pouName, Pou);
			if (pou == null) return Fail(ref returnCode, ErrorCodes.ObjectNotFound);
			if (monitorAction == (int)MonitorAction.Start) WriteLabels(pou);
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Copies from the simulator the parts that fileTypes names: the POUs, the global label lists,
		/// and the CPU parameter's series and type.
		/// </summary>
		internal int UploadProject(byte* callID, int driveNo, uint fileTypes, string password, ref int DNaviErrorCode, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (Plc == null) return Fail(ref returnCode, ErrorCodes.GetDataFailed);
			if (driveNo == (int)DriveNumber.SdMemoryCard) return Fail(ref returnCode, ErrorCodes.SdCardIsNotInserted);
			foreach ((PlcFileType part, int objectType) in new[] { (PlcFileType.Program, Pou), (PlcFileType.GlobalLabel, (int)ObjectType.GlobalLabel) }) {
				if ((fileTypes & (uint)part) == 0) continue;
				OfType(project.Xml, objectType).Remove();
				project.Xml.Add(OfType(Plc, objectType));
			}
			if ((fileTypes & (uint)PlcFileType.CpuParameter) != 0) {
				project.Xml.SetAttributeValue("PlcSeries", Attr(Plc, "PlcSeries"));
				project.Xml.SetAttributeValue("PlcType", Attr(Plc, "PlcType"));
			}
			Changed(project);
			DNaviErrorCode = 0;
			return Ok(ref returnCode);
		}
	}
}
