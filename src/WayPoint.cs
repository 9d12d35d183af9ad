/*
 * Holds a centre point and a curve as plain inspector data, with no behaviour.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

    public Vector3 mCenter;
    public AnimationCurve mCurve;
}
