/*
 * Copies the Text's content to the clipboard through an Android call, then runs copyFinish and, if
 * enabled, shows a success message.
 */
using GarreTro;
using UnityEngine;
using UnityEngine.UI;

public class UICopyText : MonoBehaviour
{
    public string filterStr = string.Empty;
    public Text text;
    public EVENT_VOID copyFinish;
    public bool showSuccMessage = false;

    public void OnClickCopy()
    {
        var content = text.text;
        AndroidPlatformUtil.instance.OnCallAndroid("SetTextToClipboard", content);
        if (copyFinish != null)
            copyFinish();
        if (showSuccMessage)
        {
            MessageBox.Show("复制成功");
        }
    }
}
