using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class BJL_WinAreaEffect : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Delayed by 0.5 s, and then the flash takes 10 loops of 0.5 s, so about 5 s. Ten yoyo
        // loops end on the starting colour.
        Invoke("PlayWinEffect", 0.5f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void PlayWinEffect()
    {
        Image image = transform.GetComponent<Image>();
        // Needs an Image on the same object, or this throws.
        image.DOColor(Color.black, 0.5f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo);
    }

    void OnDestroy()
    {
    }


}
