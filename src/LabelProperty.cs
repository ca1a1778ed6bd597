/*
 * Bit flags that choose which label properties to request, one bit per property, with All as 0.
 */
using System;

namespace GalleRex.FA.PLC
{
	[Flags]
	public enum LabelProperty
	{
		/// <summary>
		/// Name is listed first and is bit 0x1, while Datatype, Class and Assignment are 0x2, 0x4
		/// and 0x8. So Name | Datatype | Comment1 is 0x83.
		/// </summary>
		Name = 1,
		Hne = 0x04000000,
		Dtv = 0x02000000,
		AccessFromExternalDevice = 0x01000000,
		Remark = 0x00800000,
		Comment16 = 0x00400000,
		Comment15 = 0x00200000,
		Comment14 = 0x00100000,
		Comment13 = 0x00080000,
		Comment12 = 0x00040000,
		Comment11 = 0x00020000,
		Comment10 = 0x00010000,
		Comment9 = 0x00008000,
		Comment8 = 0x00004000,
		Comment7 = 0x00002000,
		Comment6 = 0x00001000,
		Comment5 = 0x00000800,
		Comment4 = 0x00000400,
		Comment3 = 0x00000200,
		Comment2 = 0x00000100,
		/// <summary>
		/// Comment1 to Comment16 take consecutive bits, from 0x80 up to 0x400000.
		/// </summary>
		Comment1 = 0x00000080,
		CommentTarget = 0x00000040,
		Constant = 0x00000020,
		Initial = 0x00000010,
		Assignment = 0x00000008,
		Datatype = 0x00000002,
		Class = 0x00000004,
		All = 0x00000000
	}
}
