/*
 * Fixed uint identifiers for CPU models. The values are not in numeric order, and the uint base
 * matches the interface's plcType parameters.
 */
namespace GalleRex.FA.PLC
{
	public enum PlcType : uint
	{
		RJ72GF15_T2_LR = 4147,
		RJ72GF15_T2_SR = 4146,
		RJ72GF15_T2 = 4145,
		R120SF = 4389,
		R32SF = 4388,
		R16SF = 4387,
		R08SF = 4386,
		R120PSF = 4372,
		R32PSF = 4371,
		R16PSF = 4370,
		R08PSF = 4369,
		R120P = 4357,
		R32P = 4356,
		R16P = 4355,
		R08P = 4354,
		R120EN = 4108,
		R32EN = 4107,
		R16NC = 4120,
		R16EN = 4106,
		R08EN = 4105,
		R04EN = 4104,
		R120 = 4101,
		R32 = 4100,
		R16 = 4099,
		R08 = 4098,
		R04 = 4097,
		R02 = 4611,
		R01 = 4610,
		R00 = 4609,
		FX5U = 528
	}
}
