/*
 * Shrinks this object to zero scale over Time seconds, deactivates it when done, and plays the UI
 * select sound.
 */
using UnityEngine;
using DG.Tweening;

public class UIOnDisableTween : MonoBehaviour
{
    public float Time = 0.2f;

    public void PlayDisableTween()
    {
        transform.DOScale(Vector3.zero, Time).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
    }

}
