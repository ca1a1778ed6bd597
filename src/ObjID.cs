/*
 * Value type holding a 64-bit mainID and ten 32-bit sub-identifiers, subID0 to subID9.
 */
namespace GalleRex.FA.PLC
{
	public struct ObjID
	{
		public ulong mainID;

		public uint subID0;

		public uint subID1;

		public uint subID2;

		public uint subID3;

		public uint subID4;

		public uint subID5;

		public uint subID6;

		public uint subID7;

		public uint subID8;

		public uint subID9;
	}
}
