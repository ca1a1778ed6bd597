/*
 * SingleProject is 0 and WorkspaceProject is 1.
 */
namespace GalleRex.FA.PLC
{
	public enum SaveType
	{
		WorkspaceProject = 1,
		SingleProject = 0
	}
}
