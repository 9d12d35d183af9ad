/*
 * Passes each note's text, unchanged, to the shared pop-message view.
 */
namespace HundredBeef
{
    /// <summary>
    /// 提示条: 显示一句提示
    /// </summary>
    public class NoteUI : SingletonMono<NoteUI>
    {
        public void Note(string text)
        {
            PopMessageView.Instance.ShowPopMessage(text);
        }
    }
}
