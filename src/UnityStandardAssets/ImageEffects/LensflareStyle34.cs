/*
 * Lens flare styles, numbered 0 to 2 in order.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum LensflareStyle34
	{
		Ghosting,
		Anamorphic,
		Combined
	}
}
