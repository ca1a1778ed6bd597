/*
 * Show is 0 and ShowMax is 1.
 */
namespace GalleRex.FA.PLC
{
	public enum ShowOption
	{
		ShowMax = 1,
		Show = 0
	}
}
