/*
 * uint identifiers for three PLC series: 4, 10 and 11.
 */
namespace GalleRex.FA.PLC
{
	public enum PlcSeries : uint
	{
		FX5CPU = 11,
		RCPU = 10,
		NCCPU = 4
	}
}
