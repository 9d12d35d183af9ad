/*
 * Shows a win amount as up to ten digit images on a child Panel, taking its digit sprites from the
 * sibling ItemRate rate bar. ShowNumber fills the digits, shows the panel and tweens it 50 units
 * up over 2.5 seconds. When the tween completes, HideNumber hides the panel and puts it back at
 * its recorded start position. Instance points at the most recently awakened copy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class LMWinscore : MonoBehaviour
{
    public static LMWinscore Instance;

    GameObject Panel;

    Image[] Numbers = new Image[10];

    LMRateBar RateBar;

    Vector3 startPos;
    void Awake()
    {
        Instance = this;
        BindCompnent();
    }

    void BindCompnent()
    {
        Panel = transform.FindChild("Panel").gameObject;
        // The start position is recorded once so HideNumber can undo each rise; a second
        // ShowNumber before the tween ends moves up from the already raised height.
        startPos = Panel.transform.localPosition;
        RateBar = transform.parent.FindChild("ItemRate").GetComponent<LMRateBar>();
        for (int i = 0; i < Numbers.Length; i++)
        {
            Numbers[i] = Panel.transform.FindChild("Image" + i.ToString()).GetComponent<Image>();
        }
    }

    public void ShowNumber(int value)
    {
        SetNumber(value);
        Panel.SetActive(true);
        Panel.transform.DOLocalMoveY(Panel.transform.localPosition.y + 50f, 2.5f).OnComplete(HideNumber);
    }

    void SetNumber(int value)
    {
        string valueStr = value.ToString();
        // Digits fill from the left and unused images are hidden, so 305 shows Image0 to Image2
        // and hides the other seven.
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (i < valueStr.Length)
            {
                Numbers[i].sprite = RateBar.numberSpr[int.Parse(valueStr[i].ToString())];
                Numbers[i].gameObject.SetActive(true);
            }
            else
            {
                Numbers[i].gameObject.SetActive(false);
            }
        }
    }

    void HideNumber()
    {
        Panel.SetActive(false);
        Panel.transform.localPosition = startPos;
    }
}
