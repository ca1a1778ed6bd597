/*
 * Identifies a project object by an int type and a name, used in library POU updates.
 */
namespace GalleRex.FA.PLC
{
	public struct ProjectObject
	{
		public int type;

		public string name;
	}
}
