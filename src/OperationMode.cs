/*
 * uint modes 1 to 4, with Invalid as uint.MaxValue.
 */
namespace GalleRex.FA.PLC
{
	public enum OperationMode : uint
	{
		Invalid = uint.MaxValue,
		RedundantCircuit2 = 4,
		RedundantCircuit1 = 3,
		Redundant = 2,
		Process = 1
	}
}
