/*
 * Drives the change-password page: it binds three input fields and three buttons, copies what the
 * user types into private strings, checks them on submit and hands the old and new password to
 * ChangePasswordContent to send. The server's answer comes back as a hall event from the
 * EventCenter. The isSubmiting flag lets only answers to a submission started here open a message
 * box. Closing plays a shrink tween and then deactivates the page, and OnDisable wipes both the
 * fields and the stored strings, so each opening starts empty. EventBind and EventRemove must keep
 * the same set of listeners, or handlers pile up across openings.
 */
using UnityEngine;
using DG.Tweening;
using Tools;
using CellInteraction;
using UnityEngine.UI;
using ClientPlat;

namespace HallInterface
{
    public class ChangePassordView : UIPageBase
    {
        //改密内容对象
        private ChangePasswordContent _Content;
        /// <summary>
        //旧密码
        /// </summary>
        private string oldPassword;
        /// <summary>
        /// 新密码
        /// </summary>
        private string newPassword;
        /// <summary>
        /// 确认密码
        /// </summary>
        private string surePassword;
        //旧密码界面
        private InputField OldPassInputField;
        //新密码界面
        private InputField NewPassInputField;
        //确认密码界面
        private InputField SurePassInputField;
        //旧密码字符
        private Text oldPass;
        //新密码字符
        private Text newPass;
        //确认密码字符
        private Text surePass;
        //返回按钮
        private Button ReturnBtn;
        //取消按钮
        private Button CancelBtn;
        //确认按钮
        private Button SureBtn;
        //修改密码父物体
        private GameObject ChangePasswordUI;

        BankLogic Logic;
        /// <summary>
        /// 是否在提交
        /// </summary>
        private bool isSubmiting;

        public ChangePassordView()
            : base()
        {

        }

        /// <summary>
        /// _Content is fetched once here; SubmitData uses it to send the request.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // Fixed is the type ActiveBindEvent checks before it plays the close animation.
            this.type = UIType.Fixed;
            this.uiCollider = UICollider.Fuzzy;
            this.mode = UIMode.HideOther;
            _Content = GameController.Instance.GetContent<ChangePasswordContent>();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            // All paths are relative to the page root; NewPassword1 holds the confirmation field.
            OldPassInputField = Bind<InputField>("ChangePasswordUI/OldPassword/InputField");
            NewPassInputField = Bind<InputField>("ChangePasswordUI/NewPassword/InputField");
            SurePassInputField = Bind<InputField>("ChangePasswordUI/NewPassword1/InputField");
            oldPass = Bind<Text>("ChangePasswordUI/OldPassword/InputField/Text");
            newPass = Bind<Text>("ChangePasswordUI/NewPassword/InputField/Text");
            surePass = Bind<Text>("ChangePasswordUI/NewPassword1/InputField/Text");
            // The background doubles as a return button, so a click outside the dialog closes it
            // the same way Cancel does.
            ReturnBtn = Bind<Button>("bg");
            CancelBtn = Bind<Button>("ChangePasswordUI/Buttons/cancel");
            SureBtn = Bind<Button>("ChangePasswordUI/Buttons/sure");
            ChangePasswordUI = Bind<Transform>("ChangePasswordUI").gameObject;
            Logic = HNSingleton<BankLogic>.Instance;

        }

        protected override void EventBind()
        {
            base.EventBind();
            // The names cross over: the new-password field writes surePassword, on end-edit and on
            // every keystroke. The confirmation field writes newPassword and compares it with
            // surePassword. CheckValidity and SubmitData depend on this mapping.
            OldPassInputField.onEndEdit.AddListener(EditOldPassword);
            NewPassInputField.onEndEdit.AddListener(EditNewPassword);
            NewPassInputField.onValueChanged.AddListener(SaveNewPassword);
            SurePassInputField.onEndEdit.AddListener(EditNewPassword1);
            ReturnBtn.onClick.AddListener(ActiveBindEvent);
            CancelBtn.onClick.AddListener(ActiveBindEvent);
            SureBtn.onClick.AddListener(SubmitData);
            // Server replies reach this page only through this listener; without it a submission
            // never shows its result.
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.ChangePassword, ChangePasswordResult);
        }
        protected override void EventRemove()
        {
            base.EventRemove();
            OldPassInputField.onEndEdit.RemoveListener(EditOldPassword);
            NewPassInputField.onEndEdit.RemoveListener(EditNewPassword);
            SurePassInputField.onEndEdit.RemoveListener(EditNewPassword1);
            NewPassInputField.onValueChanged.RemoveListener(SaveNewPassword);
            ReturnBtn.onClick.RemoveListener(ActiveBindEvent);
            CancelBtn.onClick.RemoveListener(ActiveBindEvent);
            SureBtn.onClick.RemoveListener(SubmitData);
            // The EventCenter singleton may already be gone when the page is torn down, so removal
            // is guarded.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.ChangePassword, ChangePasswordResult);
            }

        }

        /// <summary>
        /// 关闭当前界面
        /// </summary>
        public override void ActiveBindEvent()
        {
            // Only Fixed pages animate out; Init sets Fixed, so for any other type nothing happens
            // here.
            if (type == UIType.Fixed)
            {
                // Scale is forced to one first, so the 0.3-second shrink always starts from full
                // size.
                ChangePasswordUI.transform.localScale = Vector3.one;
                ChangePasswordUI.transform.DOScale(0, 0.3f).SetEase(Ease.InOutQuad).OnComplete(
                () =>
                {
                    // Deactivating the page makes Unity call OnDisable, which clears the input.
                    // The scale is then restored so the next Show opens at full size.
                    base.gameObject.SetActive(false); ;
                    ChangePasswordUI.transform.localScale = Vector3.one;
                }
           );

            }
        }

        /// <summary>
        /// 修改密码结果
        /// </summary>
        /// <param name="evt"></param>
        private void ChangePasswordResult(EventHandleModel.IEvent evt)
        {
            // Clear runs for every result event, even one that this view's submit did not start,
            // so the fields are wiped either way.
            HallEvent.ChangePasswordResultEvent evt2 =evt as HallEvent.ChangePasswordResultEvent;
            Clear();
            // Only SubmitData sets isSubmiting, so only a reply to a request made here opens a
            // message box. The flag is reset so that a second event is ignored.
            if (isSubmiting)
            {
                isSubmiting = false;
                bool result = evt2.Result;
                string tip = evt2.Tip;
                ModifyPsdResult(result, tip);
            }
        }

        //修改密码
        private void SubmitData()
        {
            // Nothing is sent when validation fails; CheckValidity has already shown the reason.
            if (CheckValidity())
            {
                // The flag is set before sending, so even an immediate reply finds it set.
                isSubmiting = true;
                ShowPop("正在提交修改...");
                // newPassword is the value taken from the confirmation field, which CheckValidity
                // has just matched against the new-password field.
                _Content.submitChangeData(oldPassword, newPassword);
            }
        }

        //编辑旧密码
        private void EditOldPassword(string password)
        {
            // Null or empty input is stored as string.Empty, so later IsNullOrEmpty checks treat
            // both cases the same way.
            if (string.IsNullOrEmpty(password))
            {
                oldPassword = string.Empty;
                return;
            }
            oldPassword = password;
        }
        //编辑确认密码
        private void EditNewPassword1(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                newPassword = string.Empty;
                return;
            }
            newPassword= password;
            // The check runs when the confirmation field loses focus. For example, abc123 in the
            // new field and abc124 here shows the mismatch popup, but the value is kept and
            // CheckValidity rejects it on submit.
            if (!newPassword.Equals(surePassword))
            {
                ShowPop("确认密码和新密码不一样，请检查并重新输入!", 1);
            }
        }

        //编辑新密码
        private void EditNewPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                surePassword = string.Empty;
                return;
            }
            surePassword = password;
        }
        //保存新密码
        private void SaveNewPassword(string password)
        {
            // Bound to onValueChanged, so surePassword follows the new-password field on each
            // keystroke, before it loses focus.
            if (string.IsNullOrEmpty(password))
            {
                surePassword = string.Empty;
                return;
            }
            surePassword = password;
        }
        /// <summary>
        /// 密码是否合法
        /// </summary>
        private bool CheckValidity()
        {
            // Checks run in order, and the first failure shows its popup and returns: empty old
            // password, empty confirmation (newPassword), empty new field (surePassword), then
            // length, then equality.
            if (string.IsNullOrEmpty(oldPassword))
            {
                ShowPop("旧密码输入不能为空,请重新输入!", 1);
                return false;
            }

            if (string.IsNullOrEmpty(newPassword))
            {
                ShowPop("新密码输入不能为空,请重新输入", 1);
                return false;
            }

            if (string.IsNullOrEmpty(surePassword))
            {
                ShowPop("确认密码输入不能为空,请重新输入", 1);
                return false;
            }

            // The bounds are inclusive, 6 to 20: 5 characters fail here, 6 and 20 pass, and 21
            // fails the next check.
            if (newPassword.Length < 6)
            {
                ShowPop(string.Format("新密码长度最少为{0}个字符!", 6),1);
                return false;
            }

            if (newPassword.Length > 20)
            {
                ShowPop(string.Format("密码长度最多为{0}个字符!", 20),1);
                return false;
            }

            // Length is checked only on newPassword; this equality check makes surePassword meet
            // the same bounds.
            if (!newPassword.Equals(surePassword))
            {
                ShowPop("确认密码和新密码不一致，请重新输入", 1);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 修改密码回调
        /// </summary>
        private void ModifyPsdResult(bool Result, string tips)
        {
            // On success the message box gets ActiveBindEvent as its callback, so dismissing it
            // plays the close animation. On failure the page stays open for another try.
            if (Result)
            {
                MessageBox.Show(tips, ActiveBindEvent);
                Clear();
              
            }
            else
            {
                MessageBox.Show(tips);
            }
            Clear();
        }
        /// <summary>
        /// 清除数据
        /// </summary>
        private void Clear()
        {
            // Both the visible fields and the backing strings are reset, so a stale value can't
            // pass CheckValidity once the fields look empty.
            OldPassInputField.text = string.Empty;
            NewPassInputField.text = string.Empty;
            SurePassInputField.text = string.Empty;
            oldPassword = string.Empty;
            newPassword = string.Empty;
            surePassword = string.Empty;
            
        }

        /// <summary>
        /// Runs whenever the page is deactivated, including at the end of the close tween, so
        /// reopening shows no old input.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            Clear();
        }
    }

   
}
