/*
 * Contract exposing a skeleton and its skeleton data asset.
 */
namespace Spine.Unity
{
	using UnityEngine;

	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset
		{
			get;
		}

		Skeleton Skeleton
		{
			get;
		}
	}
}
