/*
 * Drives the promoter application panel. Awake finds the child widgets and creates a SpreadLogic
 * bound to this object as its ISpreadMessage, and Start asks it for the current user's promoter
 * record. The answer arrives in onSpreadInfo, which queues UI work with Loom.DispatchToMainThread.
 * On success, InitUI copies the stored record from _spreadLogic.SpreaderInfo into the inputs,
 * loads any ID-card photos by URL, and sets the tip and submit button from the application status.
 * The submit button runs Apply, which checks each field in turn and, if all pass, sends them
 * through RequestBeSpreader; the reply is shown as a popup by onBeSpreader.
 */
using ClientPlat;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HallUI
{
    public class SpreadUI : MonoBehaviour, ISpreadMessage
    {
        RectTransform bg;
        RectTransform Page1;
        InputField RealNameInput;
        InputField PhoneNumInput;
        InputField BankNameInput;
        InputField BankNoInput;
        InputField AddressInput;
        Button NextButton;

        RectTransform Page2;
        InputField IDCardNoInput;
        Button FrontUploadingButton;    //正面照片上传按钮
        RawImage FrontIDCardImg;        //正面照片
        Button ReverseUploadingButton;  //反面照片上传按钮
        RawImage ReverseIDCardImg;      //反面照片

        Button SureButton;  // 提交按钮
        Button PreButton;
        Button CloseButton;

        Text ButtonText; //page1和page2的按钮文字是不一致的
        Text TipText;

        /// <summary>
        /// Created in Awake and read by InitUI through SpreaderInfo, so it must exist before any
        /// server reply is handled.
        /// </summary>
        SpreadLogic _spreadLogic;


        RawImage img;

        /// <summary>
        /// Raw bytes of the two ID-card photos; Apply sends each as Base64 text, or as an empty
        /// string while the array is null or empty.
        /// </summary>
        byte[] FrontImgData;
        byte[] ReverseImgData;

        /// <summary>
        /// Awake runs before Start, so the widgets are found and the logic object exists by the
        /// time Start sends the first request.
        /// </summary>
        void Awake()
        {
            FindChild();
            _spreadLogic = new SpreadLogic();
            _spreadLogic.Init(this);
        }
        void Start()
        {
            // Uses the logged-in user's ID from GameController; the reply comes back later through
            // onSpreadInfo rather than from this call.
            int userID = GameController.Instance.UserContent.Detail.UserID;
            _spreadLogic.RequestSpreadInfo(userID);
        }

        /// <summary>
        /// 查找所有按钮与
        /// </summary>
        private void FindChild()
        {
            // page1
            bg = transform.Find("bg").GetComponent<RectTransform>();
            // Every lookup is a fixed path under bg; if a child is missing, Find returns null and
            // the following GetComponent call throws, so renaming objects in the prefab needs
            // matching changes here.
            Page1 = bg.Find("page1").GetComponent<RectTransform>();
            RealNameInput = Page1.Find("RealName/InputField").GetComponent<InputField>();
            PhoneNumInput = Page1.Find("phoneNum/InputField").GetComponent<InputField>();
            BankNameInput = Page1.Find("BankName/InputField").GetComponent<InputField>();
            BankNoInput = Page1.Find("BankNo/InputField").GetComponent<InputField>();
            AddressInput = Page1.Find("Address/InputField").GetComponent<InputField>();

            // page2
            Page2 = bg.Find("page2").GetComponent<RectTransform>();
            IDCardNoInput = Page1.Find("IDCardNo/InputField").GetComponent<InputField>();
            Transform PhoneImage = Page2.Find("PhoneImage");
            Transform front = PhoneImage.Find("front");
            FrontUploadingButton = front.Find("uploadingButton").GetComponent<Button>(); //上传按钮
            FrontIDCardImg = front.Find("RawImage").GetComponent<RawImage>();
            Transform reverse = PhoneImage.Find("reverse");
            ReverseUploadingButton = reverse.Find("uploadingButton").GetComponent<Button>();
            ReverseIDCardImg = reverse.Find("RawImage").GetComponent<RawImage>();
            CloseButton = bg.Find("CloseButton").GetComponent<Button>();
            // Closing only deactivates the object and resets nothing, so the inputs keep their
            // text if the panel is shown again.
            CloseButton.onClick.AddListener(Hide);

            
            //bottom
            Transform bottom = bg.Find("Bottom");
            SureButton = bottom.Find("SureButton").GetComponent<Button>();
            // The label inside SureButton; InitUI sets its wording when an application can be
            // made.
            ButtonText = SureButton.transform.Find("Text").GetComponent<Text>();
            SureButton.onClick.AddListener(Apply);
            TipText = bottom.Find("desc").GetComponent<Text>();
 
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Downloads an image from address and passes the texture to onFinished; on a download
        /// error it only logs, so onFinished is not called in that case.
        /// </summary>
        IEnumerator loadSprite(string address, CallBackArg<Texture2D> onFinished)
        {
            WWW loadPic = new WWW(address);
            yield return loadPic;
            // The yield on the WWW already waits for the request; this loop additionally waits
            // frame by frame until progress reaches 1 and isDone is set.
            while ((loadPic.progress < 1f) || (!loadPic.isDone))
            {
                yield return new WaitForEndOfFrame();
            }
            if (!string.IsNullOrEmpty(loadPic.error))
            {
                HNLogger.ErrorInfo(loadPic.error);
                yield break;
            }
            Texture2D texture = loadPic.texture;
            onFinished(texture);
        }

        /// <summary>
        /// Loads the front ID-card photo from url, then hides the upload button and shows the
        /// image; if the request fails, the error is logged and button and image keep the state
        /// they had.
        /// </summary>
        IEnumerator LoadFrontImg(string url)
        {
            WWW loadPic = new WWW(url);
            yield return loadPic;
            while ((loadPic.progress < 1f) || (!loadPic.isDone))
            {
                yield return new WaitForEndOfFrame();
            }
            if (!string.IsNullOrEmpty(loadPic.error))
            {
                HNLogger.ErrorInfo(loadPic.error);
                yield break;
            }
            Texture2D texture = loadPic.texture;
            //隐藏按钮
            FrontUploadingButton.gameObject.SetActive(false);
            FrontIDCardImg.gameObject.SetActive(true);
            FrontIDCardImg.texture = texture;
            // Resizes the RawImage to the texture's pixel dimensions, so the photo shows at its
            // own size.
            FrontIDCardImg.SetNativeSize();
        }

        /// <summary>
        /// Same steps as LoadFrontImg, applied to the reverse-side button and image.
        /// </summary>
        IEnumerator LoadReverseImg(string url)
        {
            WWW loadPic = new WWW(url);
            yield return loadPic;
            while ((loadPic.progress < 1f) || (!loadPic.isDone))
            {
                yield return new WaitForEndOfFrame();
            }
            if (!string.IsNullOrEmpty(loadPic.error))
            {
                HNLogger.ErrorInfo(loadPic.error);
                yield break;
            }
            Texture2D texture = loadPic.texture;
            //隐藏按钮
            ReverseUploadingButton.gameObject.SetActive(false);
            ReverseIDCardImg.gameObject.SetActive(true);
            ReverseIDCardImg.texture = texture;
            ReverseIDCardImg.SetNativeSize();
        }


        /// <summary>
        /// An empty field returns silently; only a value that HNRegularTools.IsHandset rejects
        /// raises a popup. Apply runs the same phone checks itself.
        /// </summary>
        private void CheckPhoneNum()
        {
            string phonenum = PhoneNumInput.text;
            if (string.IsNullOrEmpty(phonenum))
            {
                return;
            }
            if (!HNRegularTools.IsHandset(phonenum))
            {
                PopMessageView.Instance.ShowPopMessage("手机号码输入有误！");
            }
        }

        /// <summary>
        /// Checks the form top to bottom and stops at the first failure with one popup. The order
        /// is: name present and at most 20 characters, ID number via IsIDcard, phone present and
        /// via IsHandset, bank name present and at most 20 characters, bank number numeric with 16
        /// to 19 characters, and address present and at most 20 characters.
        /// </summary>
        private void Apply()
        {
            string realname = RealNameInput.text;
            string idcard = IDCardNoInput.text;
            string phonenum = PhoneNumInput.text;
            string bankname = BankNameInput.text;
            string bankNuM = BankNoInput.text;
            string address = AddressInput.text;
            if (string.IsNullOrEmpty(realname))
            {
                PopMessageView.Instance.ShowPopMessage("请输入真实姓名！");
                return;
            }

            if (realname.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage("姓名输入请低于20字节！");
                return;
            }

            if (!HNRegularTools.IsIDcard(idcard))
            {
                PopMessageView.Instance.ShowPopMessage("身份证号码输入有误！");
                return;
            }

            if (string.IsNullOrEmpty(phonenum))
            {
                PopMessageView.Instance.ShowPopMessage("请输入手机号码!");
                return;
            }
            if (!HNRegularTools.IsHandset(phonenum))
            {
                PopMessageView.Instance.ShowPopMessage("手机号码输入有误！");
                return;
            }
            if (string.IsNullOrEmpty(bankname))
            {
                PopMessageView.Instance.ShowPopMessage("请输入银行卡号！");
                return;
            }
            if (bankname.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage("银行卡号输入请低于20字节！");
                return;
            }
            // Example: a 16-digit number passes when IsNumber accepts it, while a 15- or
            // 20-character value is rejected by the length test even if every character is a
            // digit.
            if (!HNRegularTools.IsNumber(bankNuM) || 
                (bankNuM.Length < 16 || bankNuM.Length > 19))
            {
                PopMessageView.Instance.ShowPopMessage("银行卡号输入有误！");
                return;
            }
            if (string.IsNullOrEmpty(address))
            {
                PopMessageView.Instance.ShowPopMessage("请输入联系地址！");
                return;
            }
            if (address.Length > 20)
            {
                PopMessageView.Instance.ShowPopMessage("地址输入请低于20字节！");
                return;
            }
            // The waiting tip is shown, with 10f as its second argument, before the request goes
            // out, so the user gets feedback while it is in flight.
            TextTipView.Instance.ShowTip("正在提交信息，请稍后...", 10f);
            int userid = GameController.Instance.UserContent.Detail.UserID;
            string frontimg_data = string.Empty;
            // Photos are optional in the request: a null or empty array is sent as an empty
            // string, otherwise the bytes travel as Base64 text.
            if (FrontImgData != null && FrontImgData.Length > 0)
            {
                frontimg_data = System.Convert.ToBase64String(FrontImgData);
            }
            string reverseimg_data = string.Empty;
            if (ReverseImgData != null && ReverseImgData.Length > 0)
            {
                reverseimg_data = System.Convert.ToBase64String(ReverseImgData);
            }
            // Sends all fields in one request; the server's reply reaches onBeSpreader.
            _spreadLogic.RequestBeSpreader(userid, realname, idcard, phonenum, bankname, bankNuM, address, frontimg_data, reverseimg_data);
        }

        #region ISpreadMessage
        /// <summary>
        /// 推广接口 获取推广员信息
        /// </summary>
        /// <param name="result"></param>
        /// <param name="bInfo"></param>
        /// <param name="msg"></param>
        public void onSpreadInfo(bool result, bool bInfo, string msg)
        {
            // Each UI action is queued with Loom.DispatchToMainThread instead of run in place,
            // since Unity UI objects may only be touched from the main thread. The tip is hidden
            // whether or not the request succeeded.
            Loom.DispatchToMainThread(TextTipView.Instance.Hide);
            if (result)
            {
                // On success the record is read from _spreadLogic.SpreaderInfo inside InitUI
                // rather than from this callback's arguments.
                Loom.DispatchToMainThread(InitUI);
            }
            else
            {
                Loom.DispatchToMainThread(()=>{
                    PopMessageView.Instance.ShowPopMessage(msg);
                });
            }
           
        }
        /// <summary>
        /// 初始化拉取推广员信息之后，对UI上数据的控制
        /// </summary>
        private void InitUI()
        {
            // Only non-empty stored values overwrite an input, so an empty field in the record
            // leaves whatever the input already holds.
            string realname = _spreadLogic.SpreaderInfo.reallName;
            if (!string.IsNullOrEmpty(realname))
            {
                RealNameInput.text = realname;
            }
            string idcardnum = _spreadLogic.SpreaderInfo.personNum;
            if (!string.IsNullOrEmpty(idcardnum))
            {
                IDCardNoInput.text = idcardnum;
            }
            string phonenum = _spreadLogic.SpreaderInfo.phoneNum;
            if (!string.IsNullOrEmpty(phonenum))
            {
                PhoneNumInput.text = phonenum;
            }
            string bankname = _spreadLogic.SpreaderInfo.bankName;
            if (!string.IsNullOrEmpty(bankname))
            {
                BankNameInput.text = bankname;
            }
            string banknum = _spreadLogic.SpreaderInfo.bankNum;
            if (!string.IsNullOrEmpty(banknum))
            {
                BankNoInput.text = banknum;
            }
            string address = _spreadLogic.SpreaderInfo.address;
            if (!string.IsNullOrEmpty(address))
            {
                AddressInput.text = address;
            }
            // A stored photo URL starts a download that later swaps the upload button for the
            // image; without a URL, the upload button is shown and the image hidden so a photo can
            // be added.
            string idcardUrlMain = _spreadLogic.SpreaderInfo.IDCardImgUrlMain;
            if (!string.IsNullOrEmpty(idcardUrlMain))
            {
                StartCoroutine(LoadFrontImg(idcardUrlMain));
            }
            else
            {
                FrontUploadingButton.gameObject.SetActive(true);
                FrontIDCardImg.gameObject.SetActive(false);
            }
            string iddardUrlSub = _spreadLogic.SpreaderInfo.IDCardImgUrlOther;
            if (!string.IsNullOrEmpty(iddardUrlSub))
            {
                StartCoroutine(LoadReverseImg(iddardUrlSub));
            }
            else
            {
                ReverseUploadingButton.gameObject.SetActive(true);
                ReverseIDCardImg.gameObject.SetActive(false);
            }

            // Not applied or rejected: the form can be submitted again. Under review or approved:
            // the submit button is hidden. Any other status leaves the tip, label and button as
            // they were.
            switch (_spreadLogic.SpreaderInfo.applyStatus)
            {
                case Spreader_Staus.Spreader_Status_NO:
                case Spreader_Staus.Spreader_Status_Failed:
                    TipText.text = "请您认真填写推广员信息";
                    ButtonText.text = "申请";
                    SureButton.gameObject.SetActive(true);
                    break;
                case Spreader_Staus.Spreader_Status_ING:
                    TipText.text = "正在审核中...";
                    SureButton.gameObject.SetActive(false);
                    break;
                case Spreader_Staus.Spreader_Status_Success:
                    // The promoter ID shown is the userId field of the stored record.
                    TipText.text = "您已经是推广员了.推广id是"+_spreadLogic.SpreaderInfo.userId.ToString();
                    SureButton.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 填写推广员信息接口回调
        /// </summary>
        /// <param name="result"></param>
        /// <param name="msg"></param>
        public void onBeSpreader(bool result, string msg)
        {
            // The server message is shown whether result is true or false; the form is not
            // refreshed here.
            Loom.DispatchToMainThread(()=>{
                PopMessageView.Instance.ShowPopMessage(msg);
            });
        }

        /// <summary>
        /// Required by ISpreadMessage; this panel takes no action on bill, payout or list results.
        /// </summary>
        public void onGetBillLayerInfo(bool result, spread_layerInfo info, string msg)
        {
        }

        public void onGetMoney(bool result, string msg)
        {
        }

        public void onSpreadedPayList(bool result, List<Spread_PayInfo> vecInfo, string msg)
        {
        }

        public void onSpreadedList(bool result, List<Spread_PayInfo> vecInfo, string msg)
        {
        }

        public void onSingleSpreadedUserBillResult(bool result, string msg)
        {
        }

        #endregion

    }
}
