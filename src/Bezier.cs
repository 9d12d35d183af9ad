using UnityEngine;

/// <summary>
/// 三次贝塞尔曲线: p0 起点, p1 p2 控制点, p3 终点
/// </summary>
public class Bezier
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        p0 = v0;
        p1 = v1;
        p2 = v2;
        p3 = v3;
    }

    /// <summary>
    /// t 从 0 到 1 时曲线上的点
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        float u = 1f - t;
        return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
    }
}
