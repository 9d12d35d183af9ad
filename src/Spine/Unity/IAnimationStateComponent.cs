/*
 * Contract for components that expose an AnimationState.
 */
namespace Spine.Unity
{
	public interface IAnimationStateComponent
	{
		AnimationState AnimationState
		{
			get;
		}
	}
}
