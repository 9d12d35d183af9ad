// Stand-in for the DOTween Pro plugin (DG.Tweening): a path drawn on a prefab; the project reads
// its way points, delay and segment lengths and makes its own tweens.
using System.Collections.Generic;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float delay;
        public List<Vector3> wps = new List<Vector3>();

        /// <summary>
        /// The path through wps as they stand now.
        /// </summary>
        public Path path
        {
            get { return new Path(PathType.Linear, wps.ToArray(), 10); }
        }
    }
}
