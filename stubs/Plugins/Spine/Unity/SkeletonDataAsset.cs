// Stand-in for the Spine Unity runtime: the asset holding a skeleton's data (art, not part of the
// scripts).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
