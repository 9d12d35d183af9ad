/*
 * Shows an integer as up to three digit images found at Rate/Image1 to Rate/Image3, using digit
 * sprites from the LMRateBar on its parent. Awake builds the image array and binds the children,
 * so it must run before SetValue is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LMRateBarItem : MonoBehaviour
{
    Image[] Number;

    LMRateBar parent;

    void Awake()
    {
        Init();
        BindGameObjet();
    }
    /// <summary>
    /// 初始化容器
    /// </summary>
    void Init()
    {
        Number = new Image[3];
    }
    /// <summary>
    /// 绑定图片
    /// </summary>
    void BindGameObjet()
    {
        parent = gameObject.transform.parent.GetComponent<LMRateBar>();
        for (int i = 0; i < Number.Length; i++)
        {
            Number[i] = gameObject.transform.FindChild("Rate/Image" + (i + 1).ToString()).GetComponent<Image>();
        }
    }

    public void SetValue(int value)
    {
        // Digits fill from the left: 42 sets Image1 to sprite 4 and Image2 to sprite 2 and hides
        // Image3, while 1234 shows 1, 2 and 3 and drops the 4.
        string valueStr = value.ToString();
        for (int i = 0; i < Number.Length; i++)
        {
            if (i < valueStr.Length)
            {
                Number[i].sprite = parent.numberSpr[int.Parse(valueStr[i].ToString())];
                Number[i].gameObject.SetActive(true);
            }
            else
            {
                Number[i].gameObject.SetActive(false);
            }
        }
    }
}
