/*
 * Flags naming kinds of project object, with a few composite members built from single bits.
 */
using System;

namespace GalleRex.FA.PLC
{
	[Flags]
	public enum ObjectType
	{
		/// <summary>
		/// LocalGlobal 0x804 is GlobalLabel (0x800) | PouPrgLabel (0x4), and PouLabel 0x484 is
		/// PouFunLabel | PouFbLabel | PouPrgLabel.
		/// </summary>
		LocalGlobal = 0x804,
		PouLabel = 0x484,
		DtvOptions = 0x20000,
		CommentTitles = 0x10000,
		GlobalDeviceComment = 0x8000,
		LocalDeviceComment = 0x4000,
		ProgramFile = 0x2000,
		Sdt = 0x1000,
		GlobalLabel = 0x800,
		PouFunLabel = 0x400,
		PouFunBody = 0x200,
		PouFun = 0x100,
		PouFbLabel = 0x80,
		PouFbBody = 0x40,
		PouFb = 0x20,
		FunFolder = 0x10,
		FbFolder = 8,
		PouPrgLabel = 4,
		PouPrgBody = 2,
		PouPrg = 1,
		All = 0
	}
}
