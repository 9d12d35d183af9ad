/*
 * Shows a floating message: it sets the text and color, slides up 200 units in 0.2 s, waits
 * showTime, removes its text from TextPop's tipsStrList, slides up 300 more and destroys itself.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopMessage : MonoBehaviour
{
    private Text ContentText;
    private Transform Root;

    private void Awake()
    {
        // Requires a child named content that carries a Text.
        ContentText = gameObject.transform.Find("content").GetComponent<Text>();
    }

    public void ShowPopMessage(string text, float showTime, Color TextColor)
    {
        ContentText.text = text;
        ContentText.color = TextColor;
        var myPos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y);

        var canvasRctra = gameObject.transform.parent.transform as RectTransform;
        gameObject.transform.localPosition = myPos;
        myPos.y = myPos.y + 200;
        // Snapping is on, so positions are rounded to whole units, and the wait starts only after
        // the rise completes.
        gameObject.transform.DOLocalMove(myPos, 0.2f, true).OnComplete(() => { StartCoroutine(delayStay(text, showTime, myPos)); });
    }

    private IEnumerator delayStay(string text, float delay, Vector3 v)
    {
        yield return new WaitForSeconds(delay);
        TextPop.Instance.tipsStrList.Remove(text);
        v.y += 300;
        gameObject.transform.DOLocalMove(v, 0.2f, true).OnComplete(() => { Destroy(gameObject); });
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
