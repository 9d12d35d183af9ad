/*
 * Bloom settings: tweak level, HDR mode and screen blend mode.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex
	}

	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}

	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	}
}
