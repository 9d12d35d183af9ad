/*
 * One clickable row in the system notice list. It finds its Title and addTime text children, adds
 * a Button to its own object and shows a SysNoticeItem's title and add time. On click it asks the
 * owning SysNoticePanelControl to show that notice by ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HallUI;

namespace HallUI
{
    public class NoticeItem : MonoBehaviour//存储单个公告的心思
    {
        public Text Title;
        public Text AddTime;

        public SysNoticeItem content;
        private bool _Init;
        public SysNoticePanelControl control;
        void Awake()
        {
            FindChild();
        }

        private void FindChild()
        {
            // _Init keeps the lookup and the Button from being added twice when both Awake and
            // SetContent run this.
            if (_Init) return;
            Transform _Title = transform.Find("Title");
            Transform _AddTime = transform.Find("addTime");

            if (_Title == null)
            {
                Debug.LogError("[NoticeItem][FindChile]no find child Title");
                return;
            }
            if (_AddTime == null)
            {
                Debug.LogError("[NoticeItem][FindChile]no find child addTime");
                return;
            }

            Title = _Title.GetComponent<Text>();
            AddTime = _AddTime.GetComponent<Text>();

            Button btn = gameObject.AddComponent<Button>();
            btn.onClick.AddListener(OnClick);
            _Init = true;
        }

        private void OnClick()
        {
            // content and control must both be set before a click;
            // SysNoticePanelControl.CreatItems assigns control and then calls SetContent.
            long noticeId = this.content.ID;
            control.ShowItem(noticeId);
        }

        public void SetContent(SysNoticeItem content)
        {
            if (!_Init) FindChild();
            this.content = content;
            Title.text = this.content.Title;
            AddTime.text = this.content.AddTime;
        }
    }
}
