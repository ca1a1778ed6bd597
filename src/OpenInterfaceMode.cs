/*
 * Three int values: Silent is 0, SilentMax 1 and Hide 2.
 */
namespace GalleRex.FA.PLC
{
	public enum OpenInterfaceMode
	{
		Hide = 2,
		SilentMax = 1,
		Silent = 0
	}
}
