/*
 * Bit flags that select export options. Normal (0) sets none, and values combine, so
 * AutoAssignedDevices | FbdNetworkGroup is 5.
 */
namespace GalleRex.FA.PLC
{
	[global::System.Flags]
	public enum ExportMode
	{
		SDTArrayDetailedDeviceList = 0x10,
		AutoAssignedDevicesSDTMembers = 8,
		FbdNetworkGroup = 4,
		AutoAssignedDevicesLocalLabel = 2,
		AutoAssignedDevices = 1,
		Normal = 0
	}
}
