/*
 * Password prompt for the currently selected room. The input is cleared on every enable and Close
 * hides the panel. The confirm button sends a non-empty password together with HallUIControl's
 * current room ID through PlatFormSocket, then clears and hides the panel without waiting for the
 * server's answer.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;
namespace HallUI
{
    public class HNRoomPsdInputPanel : MonoBehaviour
    {
        private InputField PasswordInput;
        
        public HNRoomPsdInputPanel()
        { 
        }
        public void Awake()
        {
            FindChild();
        }
        void FindChild()
        {
            Transform TBk = this.transform.Find("bg");
            PasswordInput = TBk.Find("InputField").GetComponent<InputField>();
            Button btnClose = TBk.Find("CloseButton").GetComponent<Button>();
            btnClose.onClick.AddListener(Close);
            Button btnSure= TBk.Find("SureButton").GetComponent<Button>();
            btnSure.onClick.AddListener(SubmitPassword);
        }
        public void OnEnable()
        {
            Clear();
        }
        void Clear()
        {
            PasswordInput.text = string.Empty;
        }
        void Close()
        {
            this.gameObject.SetActive(false);
        }
        void SubmitPassword()
        {
           
            string psd = PasswordInput.text;
            // An empty entry only shows a message; the panel stays open and nothing is sent.
            if (string.IsNullOrEmpty(psd))
            {
                PopMessageView.Instance.ShowPopMessage("输入内容不能为空,请重新填写");
                return;
            }
            //向服务器验证密码
            uint RoomID = HallUIControl.Instance.CurrunRoom.RoomID;
            PlatFormSocket.Instance.RequestCheckRoomPsd(psd, RoomID);
            Clear();
            Close();


        }
    }

}
