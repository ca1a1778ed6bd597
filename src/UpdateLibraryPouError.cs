/*
 * Error codes 1 to 8 for library POU updates; no member is defined for 0.
 */
namespace GalleRex.FA.PLC
{
	public enum UpdateLibraryPouError
	{
		UpdateFailed = 8,
		MaxObjectCountReached = 7,
		DataTypeMismatch = 6,
		FolderCategoryMismatch = 5,
		ProtectedSecurityKey = 4,
		ProtectedBlockPassword = 3,
		ObjectNotFound = 2,
		InvalidObjectType = 1
	}
}
