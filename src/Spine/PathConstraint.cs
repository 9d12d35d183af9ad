/*
 * Path constraint modes for position, spacing and rotation.
 */
namespace Spine
{
	public enum PositionMode
	{
		Fixed,
		Percent
	}

	public enum SpacingMode
	{
		Length,
		Fixed,
		Percent
	}

	public enum RotateMode
	{
		Tangent,
		Chain,
		ChainScale
	}
}
