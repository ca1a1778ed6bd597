/*
 * Flags for label declaration classes, one bit each from VarGlobal (1) to VarPublicRetain
 * (0x1000).
 */
namespace GalleRex.FA.PLC
{
	[global::System.Flags]
	public enum LabelClass
	{
		VarPublicRetain = 0x1000,
		VarPublic = 0x800,
		VarInOut = 0x400,
		VarOutputRetain = 0x200,
		VarOutput = 256,
		VarInputRetain = 128,
		VarInput = 64,
		VarRetain = 32,
		VarConstant = 16,
		Var = 8,
		VarGlobalRetain = 4,
		VarGlobalConstant = 2,
		VarGlobal = 1,
		/// <summary>
		/// All is 0, the value with no class bit set.
		/// </summary>
		All = 0
	}
}
