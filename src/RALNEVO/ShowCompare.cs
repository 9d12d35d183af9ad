/*
 * Plays the compare effect each time the object is enabled. It queues the Compare sound, bounces
 * the scale to 1, waits one second, then moves world x to 100. On completion it hides itself and
 * sets x back to 0 (100 − 100) and the scale back to 10, ready for the next enable.
 */
using UnityEngine;
using DG.Tweening;

namespace RALNEVO
{
    public class ShowCompare : MonoBehaviour
    {
        private void OnEnable()
        {
            Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Compare");
            Sequence s = DOTween.Sequence();
            Tween t1 = transform.DOScale(1, 0.8f).SetEase(Ease.OutBounce);
            Tween t2 = transform.DOMoveX(100, 0.5f).SetEase(Ease.OutBounce);
            s.Append(t1);
            s.AppendInterval(1);
            s.Append(t2);
            s.OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                transform.position = new Vector3(transform.position.x-100, transform.position.y, transform.position.z);
                transform.localScale = Vector3.one*10;
            });
        }
    }
}
