/*
 * Keeps a coin-shake rotation running on its transform while enabled and stops it on disable.
 */
using UnityEngine;
using DG.Tweening;

public class MoneyShake : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {

    }

    void OnEnable()
    {
        TweenAnime();
    }

    void OnDisable()
    {
        transform.DOKill();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void TweenAnime()
    {
        // Rotates to -40°, 25°, -15° and back to 0°, then waits, for 0.2+0.4×3+0.2 = 1.6 s per
        // pass, restarted from OnComplete. SetTarget lets transform.DOKill in OnDisable stop the
        // sequence.
        Sequence s = DOTween.Sequence();
        s.SetTarget(transform);
        Tweener t1 = transform.DORotate(new Vector3(0, 0, -40), 0.2f).SetEase(Ease.InOutQuad);
        Tweener t2 = transform.DORotate(new Vector3(0, 0, 25), 0.4f).SetEase(Ease.InOutQuad);
        Tweener t3 = transform.DORotate(new Vector3(0, 0, -15), 0.4f).SetEase(Ease.InOutQuad);
        Tweener t4 = transform.DORotate(Vector3.zero, 0.4f).SetEase(Ease.InOutQuad);
        s.Append(t1);
        s.Append(t2);
        s.Append(t3);
        s.Append(t4);
        s.AppendInterval(0.2f);
        s.OnComplete(() => { TweenAnime(); });
    }
}
