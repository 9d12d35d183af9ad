/*
 * Tweens a transform's Euler rotation: InitStart records the current angles as the start value,
 * and each tween update writes the interpolated x, y, z back, in local or world space depending on
 * IsLocal.
 */
using UnityEngine;
using DG.Tweening;

namespace Forest
{
    public class RotateTo : MyTweenTo
    {

        protected override void InitStart()
        {
            if (IsLocal)
            {
                StartPosition = transform.localEulerAngles;
            }
            else
            {
                StartPosition = transform.eulerAngles;
            }
        }
        protected override void OnUpdateTween(float x, float y, float z)
        {
            if (IsLocal)
            {
                transform.localEulerAngles = new Vector3(x, y, z);
            }
            else
            {
                transform.eulerAngles = new Vector3(x, y, z);
            }
        }
    }
}
