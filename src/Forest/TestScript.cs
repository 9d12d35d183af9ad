/*
 * Holds two components. MeshAlpha loops the cloud material's _TintColor alpha between its current
 * value and 0. MoveTo is a MyTweenTo subclass that takes its start from the transform and writes
 * tweened coordinates to local or world position depending on IsLocal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Forest
{
    public class MeshAlpha : MonoBehaviour
    {
        private Material starryMat;
        private Material cloudMat;

        private void Start()
        {
            Transform starry = transform.Find("Starry");
            // sharedMaterial is the material asset itself, so the alpha tween affects every
            // renderer using it.
            starryMat = starry.GetComponent<MeshRenderer>().sharedMaterial;
            Transform cloud = transform.Find("Cloud");
            cloudMat = cloud.GetComponent<MeshRenderer>().sharedMaterial;
            // Fades to alpha 0 over 1 s after a 0.1 s delay; only the cloud is tweened.
            StatPlayTween(cloudMat, 0, 1, 0.1f);
        }

        void StatPlayTween(Material mat, float EndValue, float time, float delay)
        {
            var t = DOTween.ToAlpha(() => mat.GetColor("_TintColor"), x => mat.SetColor("_TintColor", x), EndValue,
                time);
            t.SetDelay(delay);
            // -1 loops with yoyo: each cycle fades out and back, indefinitely.
            t.SetLoops(-1, LoopType.Yoyo);
        }
    }


    public class MoveTo : MyTweenTo
    {
        protected override void InitStart()
        {
            if (IsLocal)
            {
                StartPosition = transform.localPosition;
            }
            else
            {
                StartPosition = transform.position;
            }
        }

        /// <summary>
        /// Sets the start directly instead of reading it from the transform as InitStart does.
        /// </summary>
        public void SetStart(Vector3 position)
        {
            StartPosition = position;
        }

        protected override void OnUpdateTween(float x, float y, float z)
        {
            if (IsLocal)
            {
                transform.localPosition = new Vector3(x, y, z);
            }
            else
            {
                transform.position = new Vector3(x, y, z);
            }
        }
    }
}
