/*
 * Pairs a uint id with a name, and is the element type of the series, type and language list
 * queries.
 */
namespace GalleRex.FA.PLC
{
	public struct ProductInfo
	{
		public uint id;

		public string name;
	}
}
