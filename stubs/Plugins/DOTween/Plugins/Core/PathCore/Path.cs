// Stand-in for the DOTween plugin (DG.Tweening.Plugins.Core.PathCore): a path through way
// points, straight or Catmull-Rom, walked at even speed; wpLengths holds each segment's length
// (the first entry 0).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public float[] wpLengths;

        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> distances = new List<float>();

        internal Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            int count = waypoints.Length;
            wpLengths = new float[count];
            if (count == 0)
            {
                return;
            }
            points.Add(waypoints[0]);
            distances.Add(0f);
            int steps = type == PathType.CatmullRom ? Mathf.Max(subdivisionsXSegment, 1) : 1;
            for (int i = 1; i < count; i++)
            {
                Vector3 p0 = waypoints[Mathf.Max(i - 2, 0)];
                Vector3 p1 = waypoints[i - 1];
                Vector3 p2 = waypoints[i];
                Vector3 p3 = waypoints[Mathf.Min(i + 1, count - 1)];
                float segment = 0f;
                for (int s = 1; s <= steps; s++)
                {
                    Vector3 p = steps == 1 ? p2 : CatmullRom(p0, p1, p2, p3, (float)s / steps);
                    float d = Vector3.Distance(points[points.Count - 1], p);
                    segment += d;
                    points.Add(p);
                    distances.Add(distances[distances.Count - 1] + d);
                }
                wpLengths[i] = segment;
            }
        }

        internal float Length
        {
            get { return distances.Count == 0 ? 0f : distances[distances.Count - 1]; }
        }

        /// <summary>
        /// The point at perc (0..1) of the way along the path.
        /// </summary>
        internal Vector3 GetPoint(float perc)
        {
            if (points.Count == 0)
            {
                return Vector3.zero;
            }
            float at = Mathf.Clamp01(perc) * Length;
            for (int i = 1; i < points.Count; i++)
            {
                if (distances[i] >= at)
                {
                    float span = distances[i] - distances[i - 1];
                    float f = span > 0f ? (at - distances[i - 1]) / span : 1f;
                    return points[i - 1] + (points[i] - points[i - 1]) * f;
                }
            }
            return points[points.Count - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
