/*
 * Seven modes; FXAA2 is 0 and each later member counts up by one.
 */
namespace UnityStandardAssets.ImageEffects 
{
	public enum AAMode
	{
		FXAA2 = 0,
		FXAA3Console,
		FXAA1PresetA,
		FXAA1PresetB,
		NFAA,
		SSAA,
		DLAA,
	}
}
