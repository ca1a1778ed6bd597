/*
 * Flags describing import failures, one bit per category, with Success as 0.
 */
namespace GalleRex.FA.PLC
{
	/// <summary>
	/// Bits combine, so a result with both Pou and Sdt set reads 192.
	/// </summary>
	[global::System.Flags]
	public enum ImportError
	{
		ProjectLabelArea = 0x40000,
		ProjectCommentTooLong = 0x20000,
		ProjectDtvOptions = 0x10000,
		AccessDenied = 0x8000,
		ProjectCommentTitles = 0x4000,
		ProjectDeviceCommentLists = 0x2000,
		ProjectFolders = 0x1000,
		ProjectProperties = 0x800,
		Resource = 512,
		Gvl = 256,
		Pou = 128,
		Sdt = 64,
		ObjectExists = 32,
		MaxNumberOfElements = 16,
		InvalidConfig = 8,
		UpsupportedPlcOpenElement = 4,
		UnknownTagInAddDataElement = 2,
		UnknownAddDataElement = 1,
		Success = 0,
		/// <summary>
		/// PlcType (0x400) fills the bit between Resource (512) and ProjectProperties (0x800).
		/// </summary>
		PlcType = 0x400
	}
}
