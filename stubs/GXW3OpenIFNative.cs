// Stand-in for the native side: the tool's native open interface, answered by a plain in-process
// model of the tool, whose projects are XML files, and of a simulated PLC. It is not the tool.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GalleRex.FA.PLC {

	/// <summary>
	/// State, projects, the default connection and the product catalogue. Each member returns
	/// Success with returnCode 0, or Failed with returnCode naming the cause.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
	internal unsafe partial struct GXW3OpenIFNative {

		/// <summary>
		/// The client number that aiu gives this native object.
		/// </summary>
		internal int client;

		internal static int LastClient;

		/// <summary>
		/// An open project; AttachProject hands out another callID for the same one.
		/// </summary>
		internal sealed class Project {
			internal string Path;
			internal XElement Xml;
			internal bool ReadOnly, Hidden, Modified, Compiled, Online;
		}

		/// <summary>
		/// The open projects by callID, with the client that holds each callID.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<string, (Project Project, int Client)> Projects = new();

		static int Ok(ref int returnCode) {
			returnCode = 0;
			return (int)ErrorCodes.Success;
		}

		static int Fail(ref int returnCode, ErrorCodes cause) {
			returnCode = (int)cause;
			return (int)ErrorCodes.Failed;
		}

		static int NotOpened(ref int returnCode) => Fail(ref returnCode, ErrorCodes.ProjectIsNotOpened);

		static string Key(byte* callID) => System.Convert.ToHexString(new System.ReadOnlySpan<byte>(callID, 32));

		static Project Find(byte* callID) => Projects.TryGetValue(Key(callID), out var entry) ? entry.Project : null;

		static Project OpenAt(string path) => Projects.Values.Select(entry => entry.Project).FirstOrDefault(project => project.Path == Path.GetFullPath(path));

		static string Attr(XElement element, string name) => (string)element.Attribute(name) ?? "";

		static string TypeName(XElement xml) => ((PlcType)uint.Parse(Attr(xml, "PlcType"))).ToString();

		static void Changed(Project project) {
			project.Modified = true;
			project.Compiled = false;
		}

		static void Save(Project project) {
			Directory.CreateDirectory(Path.GetDirectoryName(project.Path));
			project.Xml.Save(project.Path);
			project.Modified = false;
		}

		int Register(Project project, byte* callID, ref int returnCode) {
			System.Security.Cryptography.RandomNumberGenerator.Fill(new System.Span<byte>(callID, 32));
			Projects[Key(callID)] = (project, client);
			return Ok(ref returnCode);
		}

		internal void CloseClient() {
			int owner = client;
			foreach (string key in Projects.Where(entry => entry.Value.Client == owner).Select(entry => entry.Key).ToList()) {
				Projects.Remove(key);
			}
		}

		static PlcSeries SeriesOf(PlcType type) {
			string name = type.ToString();
			return name.StartsWith("FX5") ? PlcSeries.FX5CPU : name.EndsWith("NC") ? PlcSeries.NCCPU : PlcSeries.RCPU;
		}

		static ErrorCodes CheckType(uint plcSeries, uint plcType) =>
			!System.Enum.IsDefined((PlcSeries)plcSeries) ? ErrorCodes.InvalidPlcSeries
			: !System.Enum.IsDefined((PlcType)plcType) || SeriesOf((PlcType)plcType) != (PlcSeries)plcSeries ? ErrorCodes.InvalidPlcType
			: ErrorCodes.Success;

		/// <summary>
		/// A null userName means that no credentials were given, which only an unprotected project accepts.
		/// </summary>
		static ErrorCodes CheckUser(XElement xml, string userName, string password) =>
			userName == null ? (Attr(xml, "User") + Attr(xml, "Password") == "" ? ErrorCodes.Success : ErrorCodes.AuthenticationIsIncomplete)
			: userName == Attr(xml, "User") && password == Attr(xml, "Password") ? ErrorCodes.Success : ErrorCodes.NameOrPasswordMismatch;

		internal int CreateNewProject(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, byte* callID, ref int returnCode) =>
			Create(projectPath, title, saveType, plcSeries, plcType, languageType, openInterfaceMode, "", "", "", callID, ref returnCode);

		internal int CreateNewProjectWithPasswordExt(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, ushort timeOut, int openInterfaceMode, string userName, string password, uint operationMode, byte* callID, ref int returnCode) =>
			Create(projectPath, title, saveType, plcSeries, plcType, languageType, openInterfaceMode, userName, password, operationMode.ToString(), callID, ref returnCode);

		int Create(string projectPath, string title, int saveType, uint plcSeries, uint plcType, uint languageType, int openInterfaceMode, string userName, string password, string operationMode, byte* callID, ref int returnCode) {
			if (string.IsNullOrEmpty(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectNameIsEmpty);
			if (File.Exists(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileAlreadyExist);
			ErrorCodes check = CheckType(plcSeries, plcType);
			if (check != ErrorCodes.Success) return Fail(ref returnCode, check);
			var project = new Project {
				Path = Path.GetFullPath(projectPath), Hidden = openInterfaceMode == (int)OpenInterfaceMode.Hide,
				Xml = new XElement("Project", new XAttribute("Title", title), new XAttribute("SaveType", saveType), new XAttribute("PlcSeries", plcSeries),
					new XAttribute("PlcType", plcType), new XAttribute("Language", languageType), new XAttribute("User", userName),
					new XAttribute("Password", password), new XAttribute("OperationMode", operationMode))
			};
			Save(project);
			return Register(project, callID, ref returnCode);
		}

		internal int OpenProject(string projectPath, ushort timeOut, int openInterfaceMode, byte* callID, ref bool isReadOnly, ref int returnCode) =>
			Open(projectPath, openInterfaceMode, null, null, callID, ref isReadOnly, ref returnCode);

		internal int OpenProjectWithPassword(string projectPath, ushort timeOut, int openInterfaceMode, string userName, string password, byte* callID, ref bool isReadOnly, ref int returnCode) =>
			Open(projectPath, openInterfaceMode, userName, password, callID, ref isReadOnly, ref returnCode);

		int Open(string projectPath, int openInterfaceMode, string userName, string password, byte* callID, ref bool isReadOnly, ref int returnCode) {
			if (!File.Exists(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileNotExist);
			XElement xml = XElement.Load(projectPath);
			ErrorCodes check = CheckUser(xml, userName, password);
			if (check != ErrorCodes.Success) return Fail(ref returnCode, check);
			isReadOnly = OpenAt(projectPath) != null || new FileInfo(projectPath).IsReadOnly;
			var project = new Project { Path = Path.GetFullPath(projectPath), Xml = xml, ReadOnly = isReadOnly, Hidden = openInterfaceMode == (int)OpenInterfaceMode.Hide };
			return Register(project, callID, ref returnCode);
		}

		internal int AttachProject(string projectPath, byte* callID, ref bool isReadOnly, ref int returnCode) {
			Project project = OpenAt(projectPath);
			if (project == null) return Fail(ref returnCode, ErrorCodes.AttachProjectFailed);
			isReadOnly = project.ReadOnly;
			return Register(project, callID, ref returnCode);
		}

		internal int CloseProject(byte* callID, int option, ref int returnCode) {
			if (Find(callID) == null) return NotOpened(ref returnCode);
			if ((option & (int)CloseOption.Save) != 0 && SaveProject(callID, ref returnCode) != (int)ErrorCodes.Success) return (int)ErrorCodes.Failed;
			Projects.Remove(Key(callID));
			return Ok(ref returnCode);
		}

		internal int SaveProject(byte* callID, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (project.ReadOnly) return Fail(ref returnCode, ErrorCodes.SaveProjectFailed);
			Save(project);
			return Ok(ref returnCode);
		}

		internal int SaveAsProject(byte* callID, string newProjectPath, string newTitle, int saveType, int inheritanceRights, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			if (File.Exists(newProjectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileAlreadyExist);
			project.Path = Path.GetFullPath(newProjectPath);
			project.ReadOnly = false;
			project.Xml.SetAttributeValue("Title", newTitle);
			project.Xml.SetAttributeValue("SaveType", saveType);
			Save(project);
			return Ok(ref returnCode);
		}

		internal int DeleteProject(byte* callID, string projectPath, bool deleteWorkspaceIfEmpty, ushort timeOut, ref int returnCode) {
			if (!File.Exists(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileNotExist);
			if (OpenAt(projectPath) != null) return Fail(ref returnCode, ErrorCodes.DeleteProjectFailed);
			File.Delete(projectPath);
			string folder = Path.GetDirectoryName(Path.GetFullPath(projectPath));
			if (deleteWorkspaceIfEmpty && !Directory.EnumerateFileSystemEntries(folder).Any()) Directory.Delete(folder);
			return Ok(ref returnCode);
		}

		internal int RenameProject(string projectPath, string newProjectName, ushort timeOut, ref int returnCode) =>
			Rename(projectPath, newProjectName, null, null, ref returnCode);

		static int Rename(string projectPath, string newProjectName, string userName, string password, ref int returnCode) {
			if (!File.Exists(projectPath)) return Fail(ref returnCode, ErrorCodes.ProjectFileNotExist);
			if (OpenAt(projectPath) != null) return Fail(ref returnCode, ErrorCodes.DisableOperation);
			string target = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(projectPath)), newProjectName + Path.GetExtension(projectPath));
			if (File.Exists(target)) return Fail(ref returnCode, ErrorCodes.ProjectFileAlreadyExist);
			ErrorCodes check = CheckUser(XElement.Load(projectPath), userName, password);
			if (check != ErrorCodes.Success) return Fail(ref returnCode, check);
			File.Move(projectPath, target);
			return Ok(ref returnCode);
		}

		internal int IsProjectOpened(string projectPath, ref int openCount, ref int returnCode) {
			openCount = Projects.Values.Count(entry => entry.Project.Path == Path.GetFullPath(projectPath));
			return Ok(ref returnCode);
		}

		internal int IsProjectModified(byte* callID, ref bool isModified, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			isModified = project.Modified;
			return Ok(ref returnCode);
		}

		internal int GetPlcType(byte* callID, ref uint plcType, ref uint plcSeries, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			plcType = uint.Parse(Attr(project.Xml, "PlcType"));
			plcSeries = uint.Parse(Attr(project.Xml, "PlcSeries"));
			return Ok(ref returnCode);
		}

		internal int GetPlcTypeString(byte* callID, ref string plcTypeString, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			plcTypeString = TypeName(project.Xml);
			return Ok(ref returnCode);
		}

		internal int ChangePlcTypeExt(byte* callID, uint plcSeries, uint plcType, uint operationMode, string userName, string password, string newProjectPath, bool overwrite, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			bool saveElsewhere = !string.IsNullOrEmpty(newProjectPath);
			ErrorCodes check = CheckType(plcSeries, plcType);
			if (check == ErrorCodes.Success) check = CheckUser(project.Xml, userName, password);
			if (check == ErrorCodes.Success && saveElsewhere && File.Exists(newProjectPath) && !overwrite) check = ErrorCodes.ProjectFileAlreadyExist;
			if (check != ErrorCodes.Success) return Fail(ref returnCode, check);
			project.Xml.SetAttributeValue("PlcSeries", plcSeries);
			project.Xml.SetAttributeValue("PlcType", plcType);
			Changed(project);
			if (saveElsewhere) project.Xml.Save(newProjectPath);
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Hands back the 6114 bytes that SetDefaultConnection kept, all zero before the first one.
		/// </summary>
		internal int GetDefaultConnection(byte* callID, _ST_CONNECTION_INFO* connectionInfo, ref string connectionName, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			XElement connection = project.Xml.Element("Connection");
			var target = new System.Span<byte>(connectionInfo, sizeof(_ST_CONNECTION_INFO));
			target.Clear();
			if (connection != null) System.Convert.TryFromBase64String(connection.Value, target, out _);
			connectionName = connection == null ? "" : Attr(connection, "Name");
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Keeps the connection's bytes; its name is the host, the string at offset 138.
		/// </summary>
		internal int SetDefaultConnection(byte* callID, _ST_CONNECTION_INFO* connectionInfo, ref int returnCode) {
			if (Find(callID) is not Project project) return NotOpened(ref returnCode);
			project.Xml.Element("Connection")?.Remove();
			project.Xml.Add(new XElement("Connection", new XAttribute("Name", System.Runtime.InteropServices.Marshal.PtrToStringAuto((System.IntPtr)((byte*)connectionInfo + 138))),
				System.Convert.ToBase64String(new System.ReadOnlySpan<byte>(connectionInfo, sizeof(_ST_CONNECTION_INFO)))));
			Changed(project);
			return Ok(ref returnCode);
		}

		internal int GetPlcSeriesList(byte* callID, ushort timeOut, ref uint plcSeriesSize, ST_PRODUCT_INFO** plcSeries, ref int returnCode) =>
			Products(System.Enum.GetValues<PlcSeries>(), ref plcSeriesSize, plcSeries, ref returnCode);

		internal int GetPlcTypeList(byte* callID, uint plcSeries, ushort timeOut, ref uint plcTypeSize, ST_PRODUCT_INFO** plcType, ref int returnCode) {
			plcTypeSize = 0;
			if (!System.Enum.IsDefined((PlcSeries)plcSeries)) return Fail(ref returnCode, ErrorCodes.InvalidPlcSeries);
			return Products(System.Enum.GetValues<PlcType>().Where(type => SeriesOf(type) == (PlcSeries)plcSeries), ref plcTypeSize, plcType, ref returnCode);
		}

		internal int GetLanguageTypeList(byte* callID, uint plcType, ushort timeOut, ref uint languageTypeSize, ST_PRODUCT_INFO** languageType, ref int returnCode) {
			languageTypeSize = 0;
			if (!System.Enum.IsDefined((PlcType)plcType)) return Fail(ref returnCode, ErrorCodes.InvalidPlcType);
			return Products(System.Enum.GetValues<Language>().Where(language => language != Language.NotSpecified), ref languageTypeSize, languageType, ref returnCode);
		}

		/// <summary>
		/// Hands back a block from Module1.@new, which the caller frees: a uint id and a name for each item.
		/// </summary>
		static int Products<T>(System.Collections.Generic.IEnumerable<T> items, ref uint size, ST_PRODUCT_INFO** list, ref int returnCode) where T : System.Enum {
			T[] all = items.ToArray();
			byte* block = (byte*)Module1.@new((uint)(sizeof(ST_PRODUCT_INFO) * all.Length));
			for (int index = 0; index < all.Length; index++) {
				*(uint*)(block + sizeof(ST_PRODUCT_INFO) * index) = System.Convert.ToUInt32(all[index]);
				Chars(block + sizeof(ST_PRODUCT_INFO) * index + 4, all[index].ToString(), sizeof(ST_PRODUCT_INFO) - 4);
			}
			*list = (ST_PRODUCT_INFO*)block;
			size = (uint)all.Length;
			return Ok(ref returnCode);
		}

		/// <summary>
		/// Writes text into a zeroed field of size bytes as Marshal.PtrToStringAuto reads it: UTF-16
		/// on Windows, else UTF-8; the last two bytes stay zero.
		/// </summary>
		static void Chars(byte* target, string text, int size) {
			byte[] bytes = (System.OperatingSystem.IsWindows() ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8).GetBytes(text);
			new System.ReadOnlySpan<byte>(bytes, 0, System.Math.Min(bytes.Length, size - 2)).CopyTo(new System.Span<byte>(target, size));
		}

		internal int GetOpenIFVersion(ref int version) {
			version = 1;
			return (int)ErrorCodes.Success;
		}
	}
}
