/*
 * uint values 1 to 4 name the languages, and NotSpecified is uint.MaxValue.
 */
namespace GalleRex.FA.PLC
{
	public enum Language : uint
	{
		NotSpecified = uint.MaxValue,
		Fbd = 4,
		Sfc = 3,
		St = 2,
		Ladder = 1
	}
}
