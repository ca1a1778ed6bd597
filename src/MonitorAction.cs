/*
 * Start is 0 and Stop is 1.
 */
namespace GalleRex.FA.PLC
{
	public enum MonitorAction
	{
		Stop = 1,
		Start = 0
	}
}
