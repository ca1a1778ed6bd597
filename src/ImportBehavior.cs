/*
 * Import options with values 1 and 2; no member is defined for 0.
 */
namespace GalleRex.FA.PLC
{
	public enum ImportBehavior
	{
		RearrangeGraphicalLayout = 2,
		IgnoreInvalid = 1
	}
}
