/*
 * A two-way choice with implicit values: Skip is 0 and Overwrite is 1.
 */
namespace GalleRex.FA.PLC
{
	public enum ImportMode
	{
		Skip,
		Overwrite
	}
}
