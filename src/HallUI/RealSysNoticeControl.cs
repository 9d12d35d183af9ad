/*
 * Scrolls system notice texts across a masked strip and keeps them fresh from a web endpoint.
 * RequestInit fetches the notice JSON and starts a 300-second refresh loop. Each response replaces
 * the notices list, sorts it by SortID and, if the message queue is empty, queues every notice
 * content. Each scroll tween ends in OneTweenComplet, which takes the next queued text or, when
 * none is left, requests notices again, and then restarts the tween. SysNoticePanelControl also
 * reads the notices list through HallUIControl.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Tools;
using System.Collections.Generic;
using ClientPlat;
using System.Text;
using MiniJSON;

namespace HallUI
{
    public class RealSysNoticeControl : MonoBehaviour
    {
        public static RealSysNoticeControl Instance;
        private Text NoticeText;
        private Tweener tween;
        const int MoveTime = 20;
        private float moveTime = 0;
        public HNSafeQueue<string> message = new HNSafeQueue<string>();

        /// <summary>
        /// True while no scroll cycle is running; StoreNotice only starts a new cycle in this
        /// state, otherwise queued texts wait for the current tween to finish.
        /// </summary>
        private bool isStop = true;

        private float Width;

        /// <summary>
        /// 系统通知
        /// </summary>
        public List<SysNoticeItem> notices = new List<SysNoticeItem>();

        public bool firstRequest;

        void Awake()
        {
            Instance = this;
            FindChild();
            firstRequest = true;
        }

        public void Show()
        {
            transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            // Resumes only if a tween was created before; the first play is started by StoreNotice
            // after a notice response.
            if (tween != null)
                StoreNotice();
        }

        public void Hide()
        {
            transform.localScale = Vector3.zero;
            gameObject.SetActive(false);
            NoticeText.text = string.Empty;
            notices.Clear();
            // Hide stops the refresh coroutine and drops the notice list, but firstRequest stays
            // false, so a later RequestInit fetches once without restarting the 300-second loop.
            StopAllCoroutines();
            if (tween != null)
                tween.Kill();
            isStop = true;
        }

        private void FindChild()
        {
            NoticeText = transform.Find("notice").GetComponent<Text>();
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The mask graphic is hidden when the text is empty or its right edge (local x plus
            // preferred width) has moved left of this strip's local x, and shown otherwise.
            if (NoticeText.preferredWidth + NoticeText.transform.localPosition.x < transform.localPosition.x || string.IsNullOrEmpty(NoticeText.text))
            {
                GetComponent<Mask>().showMaskGraphic = false;
            }
            else
            {
                GetComponent<Mask>().showMaskGraphic = true;
            }
        }

        private void PlayTween()
        {
            float Mask_Width = 800;
            // With the 800-unit mask and a text 400 wide, Width is 1000 and moveTime is 20 * 1000
            // / 800 = 25 seconds, moving the text from x 1000 to x -1000.
            Width = Mask_Width + NoticeText.preferredWidth * 0.5f;
            NoticeText.rectTransform.localPosition = new Vector3(Width, 0, 0);
            moveTime = MoveTime * Width / Mask_Width;
            tween = NoticeText.rectTransform.DOLocalMoveX(-Width, moveTime, false);
            tween.OnComplete(OneTweenComplet);
            isStop = false;
        }

        private void OneTweenComplet()
        {
            if (message.Count > 0)
            {
                SetNoticeMessage();
                HNLogger.Log("开始播放公告动画");

            }
            else
            {
                isStop = true;
                RequestNotice();
            }
            // PlayTween runs in both branches, so with an empty queue the current text scrolls
            // again while the request is pending; PlayTween also sets isStop back to false, so
            // texts queued by that response are picked up when this new tween completes.
            PlayTween();
        }

        private void SetNoticeMessage()
        {
            string content = message.Dequeue();
            NoticeText.text = content;
            // SetNativeSize runs first, then the width is kept no smaller than the previous
            // sizeDelta width, so a short text never shrinks the rect.
            NoticeText.SetNativeSize();
            Vector2 oldSize = NoticeText.rectTransform.sizeDelta;
            Width = NoticeText.preferredWidth;
            if (Width <= oldSize.x)//不能影响遮罩效果，所以不能小于800
            {
                Width = oldSize.x;
            }
            NoticeText.rectTransform.sizeDelta = new Vector2(Width, oldSize.y);
        }

        public void StoreNotice()
        {
            // Playback is started only when idle, by running OneTweenComplet through
            // Loom.DispatchToMainThread rather than calling it directly.
            if (isStop)
                Loom.DispatchToMainThread(OneTweenComplet);
        }

        public void StoreNotice(string notice)
        {
            message.Enqueue(notice);
            if (isStop)
                Loom.DispatchToMainThread(OneTweenComplet);
        }

        public void RequestInit()
        {
            RequestNotice();
            StartCoroutine(TimingRequest());
        }

        IEnumerator TimingRequest()
        {
            // firstRequest lets only the first call start the loop; later RequestInit calls end
            // here, so one loop runs per Awake.
            if (!firstRequest) yield break;
            firstRequest = false;
            while (true)
            {
                yield return new WaitForSeconds(300);//每300秒请求一次公告
                RequestNotice();
            }
        }

        private void RequestNotice()
        {
            string url = WebConfig.Instance.getNoticeUrl();
            StringBuilder sb = new StringBuilder(url);
            sb.Append("Type=GetSystemMsg");
            sb.Append("&pageSize=-1");//默认为10条
            sb.Append("&pageindex=1");//页数
            sb.Append("&platformType=1");//平台类型 1安卓 2苹果
            string requestUrl = sb.ToString();
            HNLogger.Log("正在请求公告:" + requestUrl);
            HNHttpDwon hnDown = HNHttpDwon.DoGet(requestUrl, RequestNoticeCallback);
            hnDown.StartDown();
        }

        private void RequestNoticeCallback(HNHttpDwon down)
        {
            // On an HTTP error nothing changes, and the current list and queue keep playing until
            // the next timed request.
            if (down.HaveError)
            {
                return;
            }
            string result = down.GetResponseText();
            PaserNoticeJson(result);
        }

        private void PaserNoticeJson(string noticeJson)
        {
            HNLogger.Log(noticeJson);
            if (!string.IsNullOrEmpty(noticeJson))
            {
                // The list is replaced, but the message queue is not cleared; texts still waiting
                // play first, and the list is queued only once the queue is empty.
                notices.Clear();
                //解析notice
                Dictionary<string, object> jsonDic = HNJson.Deserialize(noticeJson) as Dictionary<string, object>;
                // Each entry must carry ID, MTitle, MContent, AddTime and SortID; ID and SortID
                // are cast to long, so a missing key or a value of another type throws and stops
                // the parse.
                List<object> list = (List<object>)jsonDic["list"];
                for (int i = 0; i < list.Count; i++)
                {

                    Dictionary<string, object> dataDic = list[i] as Dictionary<string, object>;
                    SysNoticeItem noticeItem = new SysNoticeItem();
                    noticeItem.ID = (long)dataDic["ID"];
                    noticeItem.Title = (string)dataDic["MTitle"];
                    noticeItem.Content = (string)dataDic["MContent"];
                    noticeItem.AddTime = (string)dataDic["AddTime"];
                    noticeItem.SortID = (long)dataDic["SortID"];
                    notices.Add(noticeItem);
                }
            }
            // An empty response keeps the previous list, which is still sorted and queued below.
            SortNotice();
            if (notices.Count > 0)
            {
                if (message.Count == 0)
                for (int i = 0; i < notices.Count; i++)
                {
                    message.Enqueue(notices[i].Content);
                }
                StoreNotice();
            }
        }

        /// <summary>
        /// 通知按optionid排序，添加一个公告时，需要重新排序
        /// </summary>
        private void SortNotice()
        {
            // Ascending by SortID, so a notice with SortID 1 plays before one with SortID 5; equal
            // SortIDs have no guaranteed order because List.Sort is not stable.
            notices.Sort((item1, item2) =>
            {
                if (item1.SortID > item2.SortID)
                {
                    return 1;
                }
                else if (item1.SortID == item2.SortID)
                {
                    return 0;
                }
                else if (item1.SortID < item2.SortID)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
        }
    }
}
