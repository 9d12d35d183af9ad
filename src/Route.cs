/*
 * Maps key points, stored as ratios along an AnimationCurve, to world positions on the XZ plane
 * relative to this transform, with key MainKey landing on the transform's own position;
 * ExecuteInEditMode runs it in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Route : MonoBehaviour {

    /// <summary>
    /// Range applies to each element, so each ratio is edited within 0..1.
    /// </summary>
    [Range(0, 1)]
    [SerializeField]
    private float[] mKeyPoints = null;
    /// <summary>
    /// Index into mKeyPoints of the reference key; must be below KeyPointNum.
    /// </summary>
    public int MainKey = 3;
    public float mScale;
    public AnimationCurve mCurve = null;

    public int KeyPointNum {
        get { return mKeyPoints.Length; }
    }

    private Vector3 Evaluate(float ratio) {
        // Without a curve, every point collapses onto the transform's position.
        if (mCurve == null) {
            return transform.position;
        }

        // x follows the ratio and z the curve value, both offset from MainKey and scaled: keys [0,
        // 0.25, 0.5], MainKey 1 and scale 10 put ratio 0.5 at x 2.5.
        float localX = (ratio - mKeyPoints[MainKey]) * mScale;
        float localZ = (mCurve.Evaluate(ratio) - mCurve.Evaluate(mKeyPoints[MainKey])) * mScale;

        return transform.position + new Vector3(localX, 0, localZ);
    }
    public Vector3 Evaluate(int index) {
        if (mCurve == null) {
            return transform.position;
        }

        float localX = (mKeyPoints[index] - mKeyPoints[MainKey]) * mScale;
        float localZ = (mCurve.Evaluate(mKeyPoints[index]) - mCurve.Evaluate(mKeyPoints[MainKey])) * mScale;

        return transform.position + new Vector3(localX, 0, localZ);
    }

    public Vector3 Evaluate(int src, int dst, float t) {
        if (mCurve == null) {
            return transform.position;
        }

        // Interpolates in ratio space, not between positions, so in-between points follow the
        // curve.
        float evalKey = Mathf.Lerp(mKeyPoints[src], mKeyPoints[dst], t);

        float localX = (evalKey - mKeyPoints[MainKey]) * mScale;
        float localZ = (mCurve.Evaluate(evalKey) - mCurve.Evaluate(mKeyPoints[MainKey])) * mScale;

        return transform.position + new Vector3(localX, 0, localZ);
    }
}
