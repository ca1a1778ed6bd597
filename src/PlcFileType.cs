/*
 * uint flags for PLC file kinds, where the 23 members use each bit from 0x1 to 0x400000 exactly
 * once.
 */
using System;

namespace GalleRex.FA.PLC
{
	[Flags]
	public enum PlcFileType : uint
	{
		/// <summary>
		/// FileRegister is listed first but is bit 0x20, so Program | FileRegister is 0x100020.
		/// </summary>
		FileRegister = 0x20U,
		DeviceMemory = 0x400000U,
		SafetyProgram = 0x200000U,
		Program = 0x100000U,
		SafetyFbFile = 0x80000U,
		FbFile = 0x40000U,
		SafetyFunFile = 0x20000U,
		FunFile = 0x10000U,
		SafetyCommonGlobalLabel = 0x8000U,
		SafetyGlobalLabel = 0x4000U,
		GlobalLabel = 0x2000U,
		LocalDeviceComment = 0x1000U,
		GlobalDeviceComment = 0x800U,
		SimpleMotion = 0x400U,
		SafetyUnitParameter = 0x200U,
		UnitData = 0x100U,
		UnitParameter = 0x80U,
		DeviceInit = 0x40U,
		MemorycardParameter = 0x10U,
		RemotePassword = 8U,
		SafetyCpuParameter = 4U,
		CpuParameter = 2U,
		SystemParameter = 1U
	}
}
