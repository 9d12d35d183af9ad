/*
 * Grows the object from zero to EnableScale each time it is enabled; disabling sets its scale back
 * to zero.
 */
using UnityEngine;
using DG.Tweening;

public class UIOnEnableTween : MonoBehaviour {
    
    public Vector3 EnableScale = Vector3.one;
    public float time = 0.5f;
    public void OnEnable()
    {
        transform.DOScale(EnableScale, time).SetEase(Ease.Linear);
    }
    
    void OnDisable()
    {
        transform.localScale = Vector3.zero;
    }
}
