/*
 * A contact pop-up with email, phone and note options inside a TipWindow child. Clicking an option
 * reads the matching contact value from FeatureConfig and passes it, with the option's enum value,
 * to the Android platform utility's Service call. A click on the window's own root hides it. While
 * the window is enabled, HallUIControl's OnPropWindow flag is true; it is cleared 0.1 seconds
 * after the window is disabled.
 */
using UnityEngine;
using ClientPlat;
using GarreTro;
using Tools;

namespace HallUI
{
    public class CustomerWindow : MonoBehaviour
    {
        Transform Email;
        Transform Phone;
        Transform Note;
        Transform TipWindow;

        bool ClickOne = false;
        Transform customerButton;

        /// <summary>
        /// Public, but Awake assigns it before any other use, so a value set in the inspector is
        /// replaced; CheckPosition applies it to TipWindow on every enable.
        /// </summary>
        public Vector3 PositionOffset;

        void Awake() {
            PositionOffset = new Vector3(300,252,0);
            // FindChild has to run here because OnEnable, which runs after Awake, dereferences
            // TipWindow; the click listeners are attached only once.
            FindChild();
        }

        void OnEnable()
        {
            ClickOne = false;
            TipWindow.gameObject.SetActive(true);
            CheckPosition();
            HallUIControl.Instance.OnPropWindow = true;
        }

        void SetOnPropWindow()
        {
            HallUIControl.Instance.OnPropWindow = false;
        }
        void OnDisable()
        {
            ClickOne = false;
            TipWindow.gameObject.SetActive(false);
            // The flag is cleared through Invoke by method name, so it stays true for 0.1 seconds
            // after closing; renaming SetOnPropWindow would make this string call stop working
            // without a compile error.
            Invoke("SetOnPropWindow",0.1f);
        }

        void FindChild() {
            TipWindow = transform.Find("TipWindow");
            Email = TipWindow.Find("Email");
            EventTriggerListener.Get(Email.gameObject).onClick = ClickEmail;

            Phone = TipWindow.Find("Phone");
            EventTriggerListener.Get(Phone.gameObject).onClick = ClickPhone;

            Note = TipWindow.Find("Note");
            EventTriggerListener.Get(Note.gameObject).onClick = ClickNote;


            // Listener on the window's root object; ClickOther deactivates it, which runs
            // OnDisable and hides TipWindow.
            EventTriggerListener.Get(gameObject).onClick = ClickOther;
            // The path is resolved from the grandparent, so it depends on where this window sits
            // in the hierarchy; Find yields null if the path is absent.
            customerButton = transform.parent.parent.Find("Middle/Top/SwitchPanel/Customer/icon");
        }

        void CheckPosition()
        {
            TipWindow.localPosition = PositionOffset;

        }

        //点击邮件
        void ClickEmail(GameObject go)
        {
            Waiter(CustomerType.email);
            Debug.Log("点击邮件");
        }

        //点击电话
        void ClickPhone(GameObject go)
        {
            Waiter(CustomerType.phone);
            Debug.Log("点击电话");
        }

        //点击短信
        void ClickNote(GameObject go)
        {
            Waiter(CustomerType.note);
            Debug.Log("点击短信");
        }

        //点击其他，关闭窗口
        void ClickOther(GameObject go)
        {
            gameObject.SetActive(false);
            Debug.Log("点击其他，关闭窗口");
        }

        /// <summary>
        /// 点击联系客服
        /// </summary>
        void Waiter(CustomerType type)
        {
            string phone = string.Empty;
            string email = string.Empty;
            string url = string.Empty;
            // Phone and note both fill the phone argument and email fills only email; url stays
            // empty for every case, and any other type passes three empty strings.
            switch (type)
            {
                case CustomerType.phone:
                    phone = Tools.HNSingleton<FeatureConfig>.Instance.CustomTel;
                    break;
                case CustomerType.note:
                    phone = Tools.HNSingleton<FeatureConfig>.Instance.CustomSms;
                    break;
                case CustomerType.email:
                    email = Tools.HNSingleton<FeatureConfig>.Instance.CustomEmail;
                    break;
            }
            // The enum is passed as its integer value, so the numeric values of CustomerType are
            // what Service receives.
            GarreTro.AndroidPlatformUtil.instance.Service((int)type, phone, email, url);
        }
    }
}
