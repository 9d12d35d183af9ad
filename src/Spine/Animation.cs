/*
 * Options for mixing animations: pose source, and direction in or out.
 */
namespace Spine
{
	using System.Runtime.InteropServices;

	public enum MixPose
	{
		Setup,
		Current,
		CurrentLayered
	}

	public enum MixDirection
	{
		In,
		Out
	}
}
