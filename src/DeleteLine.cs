using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a child Text with underscores so that it draws a line under the parent text.
/// </summary>
public class DeleteLine : MonoBehaviour
{
    Text linkText;

    void Awake()
    {
        
    }
    // Use this for initialization
    void Start()
    {
        linkText = transform.GetComponent<Text>();
        CreateLink(linkText);
    }

    /// <summary>
    /// Expects the text to have a child at index 0 with a Text component; without one, GetChild
    /// throws.
    /// </summary>
    public void CreateLink(Text text)
    {
        if(text == null )
        {
            return;
        }
        Text underlineText = text.transform.GetChild(0).GetComponent<Text>();
        underlineText.name = "Underline";
        underlineText.transform.SetParent(text.transform);
        underlineText.transform.localScale = Vector3.one;
        RectTransform rect = underlineText.rectTransform;
        rect.anchoredPosition3D = Vector3.zero;
        rect.offsetMax = Vector2.zero;
        rect.offsetMin = Vector2.zero;

        // Anchors stretch across the parent, so the underline spans the full width of the text's
        // rect.
        rect.anchorMax = Vector2.one;
        rect.anchorMin = Vector2.zero;
        underlineText.text = "_";
        float lineWidth = underlineText.preferredWidth;
        Debug.Log(lineWidth);
        float txtLength = text.preferredWidth;
        Debug.Log(txtLength);
        // Example: a text 100 wide and "_" 10 wide gives underscoreCount 10; the loop adds
        // underscoreCount-2 more, so the line has 9 underscores, one fewer than the count that
        // fills the width.
        int underscoreCount = (int)Mathf.Round(txtLength / lineWidth);
        Debug.Log(underscoreCount);
        for(int i = 1; i < underscoreCount-1; i++)
        {
            underlineText.text += "_";
        }

    }

    

    void onButtonClick()
    {
        Debug.Log("onClick");
    }

}
