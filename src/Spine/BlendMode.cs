/*
 * Blend modes for rendering, numbered 0 to 3 in order.
 */
namespace Spine
{
	public enum BlendMode
	{
		Normal,
		Additive,
		Multiply,
		Screen
	}
}
