/*
 * uint status values: Stopped is 0 and Running is 1.
 */
namespace GalleRex.FA.PLC
{
	public enum SimulationStatus : uint
	{
		Running = 1U,
		Stopped = 0U
	}
}
