/*
 * Eight ushort date and time fields, with dayOfWeek declared between month and day.
 */
namespace GalleRex.FA.PLC
{
	public struct UpdateTime
	{
		public ushort year;

		public ushort month;

		public ushort dayOfWeek;

		public ushort day;

		public ushort hour;

		public ushort minute;

		public ushort second;

		public ushort milliseconds;
	}
}
