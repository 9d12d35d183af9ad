/*
 * Skeleton animation contract: three bone-update events that receive the animation itself, plus
 * LateUpdate.
 */
namespace Spine.Unity
{
	using UnityEngine;

	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

	public interface ISkeletonAnimation
	{
		event UpdateBonesDelegate UpdateLocal;

		event UpdateBonesDelegate UpdateWorld;

		event UpdateBonesDelegate UpdateComplete;

		void LateUpdate();

		Skeleton Skeleton
		{
			get;
		}
	}
}
