/*
 * Shows a pop-up for changing the user's nickname. While enabled, it listens for the hall's
 * modify-user-info result event and shows a pop-in tween after hiding the window it came from. The
 * random button fills the field with a generated three-part name. The confirm button checks the
 * text locally, shows a waiting tip, starts a five-second watchdog coroutine and sends the new
 * name through PersonalCenter. The result handler hides the tip and reports success, a duplicate
 * name or failure; on success it also closes the window, which deactivates it and so removes the
 * listener.
 */
using ClientPlat;
using DG.Tweening;
using EventHandleModel;
using HallEvent;
using System.Collections;
using Tools;
using UnityEngine;
using UnityEngine.UI;
namespace HallUI
{
    /// <summary>
    /// 修改昵称
    /// </summary>
    public class ModifyNicknameWindow : MonoBehaviour
    {
        private RectTransform bg;
        private InputField nameInputField;
        private Button randomButton;
        private Button closeButton;
        private Button sureButton;

        /// <summary>
        /// Window hidden on enable and reactivated by Close; null means Close clears the
        /// OnPropWindow flag instead.
        /// </summary>
        public GameObject historyWindow;

        private Image imageBlur;

        private Sprite blurBK;

        /// <summary>
        /// The setter needs imageBlur, so it is only usable after Awake.
        /// </summary>
        public Sprite BlurBK
        {
            get { return blurBK; }
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }

        /// <summary>
        /// Finds children under fixed paths; the close button and the blurred background both call
        /// Close.
        /// </summary>
        private void Awake()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();
            nameInputField = bg.Find("InputPanel/NameInputField").GetComponent<InputField>();
            randomButton = bg.Find("InputPanel/RandomButton").GetComponent<Button>();
            closeButton = bg.Find("CloseButton").GetComponent<Button>();
            sureButton = bg.Find("SureButton").GetComponent<Button>();
            randomButton.onClick.AddListener(RandomClick);
            sureButton.onClick.AddListener(ChangeNickname);
            closeButton.onClick.AddListener(Close);
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
        }

        private void OnEnable()
        {
            if (historyWindow != null)
            {
                historyWindow.gameObject.SetActive(false);
            }
            bg.localScale = Vector3.zero;
            // Clears any name left from the previous opening before the panel scales in.
            nameInputField.text = string.Empty;
            bg.DOScale(Vector3.one, 0.5f).OnComplete(DisableGameMove);
            // Added on every enable and removed in OnDisable, so the handler is registered only
            // while the window is active.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResult);
        }

        private void OnDisable()
        {
            // Unsubscribing is skipped when the EventCenter instance is null.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResult);
            }
        }


        /// <summary>
        /// 处理修改的回调
        /// </summary>
        /// <param name="evt"></param>
        void HandlerModifyResult(EventHandleModel.IEvent evt)
        {
            // The waiting tip is hidden first, which also lets the TimeOut coroutine end on its
            // next check.
            TextTipView.Instance.Hide();
            HNHallModifyUserInfoResultEvent res = evt as HNHallModifyUserInfoResultEvent;
            // Success needs both a nickname-type event and Result true; after success,
            // CanEditNickName is cleared and the profile window redraws the name.
            if (res.MotifyType == ModifyType.ModifyNickname && res.Result == true)
            {
                GameController.Instance.UserContent.Detail.CanEditNickName = false;
                PersonInfoWindow.Instance.ShowNickName();
                PopMessageView.Instance.ShowPopMessage("修改昵称成功！",1f);
                Close();
            }
            else if (res.handleCode == 2)
            {
                PopMessageView.Instance.ShowPopMessage("已存在相同用户名，请重新修改!",1f);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("修改昵称失败！",1f);
            }
        }

        /// <summary>
        /// Runs once the 0.5 s opening tween completes.
        /// </summary>
        private void DisableGameMove()
        {
            HallUIControl.Instance.OnPropWindow = true;
            imageBlur.GetComponent<Button>().interactable = true;
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so the draws cover indexes 0–4, 0–5 and
        /// 0–6, matching the array sizes; that gives 5 × 6 × 7 = 210 possible names.
        /// </summary>
        void RandomClick()
        {
            //使用随机函数模拟生成一个用户名
            string[] prefixStr = { "强壮的", "阴险的", "正义的", "活泼的", "愤怒的" };
            string[] surname = { "张", "李", "赵", "郑", "王", "陈" };
            string[] last = { "大", "二", "三", "四", "五", "六", "八" };
            string name = prefixStr[Random.Range(0, 5)] + surname[Random.Range(0, 6)] + last[Random.Range(0, 7)];
            nameInputField.text = name;
        }

        /// <summary>
        /// When a history window exists, it is shown again and the flag stays true; Hide then
        /// deactivates this window, which triggers OnDisable.
        /// </summary>
        void Close()
        {
            if (historyWindow != null)
            {
                historyWindow.gameObject.SetActive(true);
                HallUIControl.Instance.OnPropWindow = true;
            }
            else
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
            Hide();
        }
        /// <summary>
        /// The checks run in order and stop at the first failure: any space, fewer than 3
        /// characters, more than 12 characters, and more than 12 elements in the array from
        /// StringToSbyteArray. The last check rejects a name equal to the current nickname. For
        /// example, "ab" stops at the length-3 check.
        /// </summary>
        void ChangeNickname()
        {
            string name = nameInputField.text;
            if (name.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("昵称不能包含空格.");
                return;
            }
            if (name.Length < 3)
            {
                PopMessageView.Instance.ShowPopMessage("昵称至少由6个字符组成.");
                return;
            }
            if (name.Length > 12)
            {
                PopMessageView.Instance.ShowPopMessage("昵称至多由12个字符组成.");
                return;
            }
            // A second limit, on the length of the array built from the name, applied after the
            // character count has passed.
            if (HNNetToolKit.Instance.StringToSbyteArray(name).Length > 12)
            {
                PopMessageView.Instance.ShowPopMessage("昵称至多由6个汉字组成.");
                return;
            }
            if (name == GameController.Instance.UserContent.Detail.NickName)
            {
                PopMessageView.Instance.ShowPopMessage("昵称不能与原昵称相同");
                return;
            }
            else
            {
                TextTipView.Instance.ShowTip("正在连接服务器...", true);
                // The watchdog starts before the request is sent, so it is already running when a
                // reply arrives.
                StartCoroutine(TimeOut());
                HNSingleton<PersonalCenter>.Instance.ModifyNickName(name);
            }
        }

        /// <summary>
        /// Each pass adds Time.deltaTime to time and waits for the next fixed update while the tip
        /// shows and under 5 s have passed. After that, a tip still showing is hidden and a failure
        /// message appears. The loop then checks again without yielding and ends once the tip no
        /// longer shows, which is also how it ends when the result handler hid the tip first.
        /// </summary>
        IEnumerator TimeOut()
        {
            float time = 0;
            while (true)
            {
                time += Time.deltaTime;
                if (TextTipView.Instance.isShowing && time < 5)
                {
                    yield return new WaitForFixedUpdate();
                }
                else if (TextTipView.Instance.isShowing)
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("连接服务器失败", 1f);
                }
                else if (!TextTipView.Instance.isShowing)
                {
                    yield break;
                }
            }
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
