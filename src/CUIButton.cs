/*
 * Forwards the attached Button's clicks to callback with the fixed param string; the listener is
 * added in Start.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class CUIButton : MonoBehaviour
{
    public EVENT_ELEMENT callback;
    private Button btn;
    public string param = string.Empty;

    public void OnBtnClick()
    {
        callback(param);
    }

    private void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnBtnClick);
    }
}
