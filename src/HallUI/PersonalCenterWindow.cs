/*
 * Drives the personal-info panel in the hall. On enable it scales the background in, fills the
 * labels from GameController.Instance.UserContent.Detail, sets HallUIControl's OnPropWindow flag
 * and subscribes to the modify-result event; OnDisable undoes the flag and the subscription. Edits
 * to sex, signature, wechat, nickname and phone binding are sent through the PersonalCenter
 * singleton, and HandlerModifyResult turns each reply into a popup. Avatar changes encode a
 * Texture2D to PNG and post it as base64; PhotoCallBackInMain then renames the cached avatar file
 * to the returned logo id. Closing shrinks bg to zero and deactivates the object once that tween
 * completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientPlat;
using DG.Tweening;
using EventHandleModel;
using MiniJSON;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HallUI
{

    public class PersonalCenterWindow : MonoBehaviour
    {
        RectTransform bg;
        //账号信息
        Text UserIdText;
        Text LoginNameText;
        //名称
        Transform NormalNickPanel;
        Text NickNameText;
        Button ModifyNickButton;
        Transform ModifyNickPanel;
        InputField NickInput;
        Button SureMotifyNickButton;
        //性别
        Transform NormalSexPanel;
        Slider sliderSex;
        Button SexButton;
        Text textNan;
        Button SureMotifySexButton;
        //微信
        InputField wechatInput;
        Button weChatButton;

        //个性签名
        InputField signatureInput;
        Button signatureButton;

        //财富值
        Text GoldText;
        Text DiamondText;
        //手机
        Text PhoneNumText;
        Text PhoneNone;

        //头像
        Image IconImage;
        Button IconChangeButton;

        Button ModifyButton;
        Button BindButton;
        Button CancelBindButton;

        Button CloseButton;
        /// <summary>
        /// Holds the texture from the latest StartUpLoad so the asynchronous reply can save and
        /// display the same image; starting a second upload before the first reply arrives replaces
        /// it.
        /// </summary>
        Texture2D uploadImage;
        public int defaultHeadCount = 4;
        GameObject userHeadTemplate;
        Transform userHeadList;

        Button ChangePhoto;

        string newNickname;

        private Image imageBlur;

        /// <summary>
        /// Binding runs once per object lifetime here; moving FindChild into OnEnable would add
        /// every button listener again each time the window reopens.
        /// </summary>
        void Awake()
        {
            FindChild();
        }

        string tempEditString;
        public Sprite blurBK;
        /// <summary>
        /// Setting the property also pushes the sprite to the backdrop Image found in FindChild, so
        /// it needs Awake to have run first; writing the public field blurBK directly skips that
        /// update.
        /// </summary>
        public Sprite BlurBK
        {
            get
            {
                return blurBK;
            }

            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
        }
        /// <summary>
        /// The scale tween grows bg from whatever scale CloseWindow left, normally zero. AddListen
        /// here pairs with RemoveListen in OnDisable, so only an open window reacts to modify
        /// results.
        /// </summary>
        void OnEnable()
        {
            bg.DOScale(Vector3.one, 0.5f);
            ShowInfo();
            HallUIControl.Instance.OnPropWindow = true;
            AddListen();

        }

        /// <summary>
        /// Every child is resolved by a hierarchy path, and GetComponent is called on the result of
        /// Find, so a renamed or moved child in the prefab makes Awake throw a
        /// NullReferenceException.
        /// </summary>
        void FindChild()
        {
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            bg = transform.Find("bg").GetComponent<RectTransform>();
            Transform leftPanel = bg.Find("LeftPanel");
            IconImage = leftPanel.Find("Icon").GetComponent<Image>();
            GoldText = leftPanel.Find("Text_Gold").GetComponent<Text>();
            DiamondText = leftPanel.Find("Text_Diamond").GetComponent<Text>();
            Transform rightPanel = bg.Find("RightPanel");
            UserIdText = rightPanel.Find("UserId/UserId").GetComponent<Text>();
            LoginNameText = rightPanel.Find("loginName/loginName").GetComponent<Text>();
            NormalNickPanel = rightPanel.Find("nick/NormalPanel");
            NickNameText = NormalNickPanel.Find("NickName").GetComponent<Text>();
            ModifyNickButton = NormalNickPanel.Find("Button").GetComponent<Button>();
            ModifyNickButton.onClick.AddListener(ShowModifyNickUI);

            ModifyNickPanel = rightPanel.Find("nick/MotifyPanel");
            NickInput = ModifyNickPanel.Find("InputField").GetComponent<InputField>();
            SureMotifyNickButton = ModifyNickPanel.Find("Button").GetComponent<Button>();
            SureMotifyNickButton.onClick.AddListener(ChangeNickname);
            NormalSexPanel = rightPanel.Find("sex/NormalPanel");
            sliderSex = rightPanel.Find("sex/Slider_Sex").GetComponent<Slider>();
            textNan = sliderSex.transform.Find("Fill Area/Text_nan").GetComponent<Text>();
            SexButton = rightPanel.Find("sex/SexButton").GetComponent<Button>();
            // The sex button does not set the slider directly; onSwitchMusicClick animates it and
            // sends the change.
            SexButton.onClick.AddListener(onSwitchMusicClick);

            //微信
            wechatInput = rightPanel.Find("wechat/InputField").GetComponent<InputField>();
            // Both text fields start locked. The signature field is unlocked only by its edit
            // button, and each end-edit handler locks its field again.
            wechatInput.interactable = false;
            wechatInput.onEndEdit.AddListener(EndWechatEdit);
            weChatButton = rightPanel.Find("wechat/EditButton").GetComponent<Button>();
            weChatButton.onClick.AddListener(BtnWechatEditClick);

            signatureInput = rightPanel.Find("Signature/InputField").GetComponent<InputField>();
            signatureInput.interactable = false;
            signatureInput.onEndEdit.AddListener(EndSignatureEdit);
            signatureButton = rightPanel.Find("Signature/Button").GetComponent<Button>();
            signatureButton.onClick.AddListener(BtnSignatureEditClick);


            ModifyButton = rightPanel.Find("password/ModifyButton").GetComponent<Button>();
            ModifyButton.onClick.AddListener(ShowModifyWindow);
            PhoneNumText = rightPanel.Find("phone/phoneNum").GetComponent<Text>();
            PhoneNone = rightPanel.Find("phone/phoneNone").GetComponent<Text>();
            BindButton = rightPanel.Find("BindButton").GetComponent<Button>();
            BindButton.onClick.AddListener(ShowBindWindow);
            CancelBindButton = rightPanel.Find("CancelBindButton").GetComponent<Button>();
            CancelBindButton.onClick.AddListener(CancleBindPhone);


            CloseButton = bg.Find("CloseButton").GetComponent<Button>();
            CloseButton.onClick.AddListener(CloseWindow);
            // The blur backdrop also closes the window, so a click outside the panel acts like the
            // close button.
            imageBlur.GetComponent<Button>().onClick.AddListener(CloseWindow);
            userHeadList = bg.Find("userHeadList/Viewport/Content");
            userHeadTemplate = userHeadList.Find("userHeadTemplate").gameObject;
            // The template stays inactive so it never shows as an entry in the head list itself.
            userHeadTemplate.SetActive(false);
            IconChangeButton = leftPanel.Find("Icon").GetComponent<Button>();
            IconChangeButton.onClick.AddListener(ShowIconModifyWindow);
        }
        /// <summary>
        /// Treats any response containing "status" after its first character as a failure;
        /// otherwise it expects a JSON object with url and logoid. On success the cached avatar
        /// file named UserID_LogoID.png is replaced: user 1001 going from logo 5 to 7 deletes
        /// 1001_5.png and writes the PNG of uploadImage as 1001_7.png. The new sprite is set here
        /// and on PersonInfoWindow. Parse or key errors are caught and only logged, leaving the
        /// preview from StartUpLoad on screen.
        /// </summary>
        public void PhotoCallBackInMain(string text)
        {
            try
            {
                if (text.IndexOf("status") > 0)
                {
                    HNLogger.Log("上传失败",null,null);
                    PopMessageView.Instance.ShowPopMessage("上传失败!");
                    return;
                }
                Dictionary<string, object> dict = HNJson.Deserialize(text) as Dictionary<string, object>;
                object url = dict["url"];
                object logo = dict["logoid"];
                HNLogger.Log(string.Format("url= {0}, logoid = {1}", url, logo),null,null);
                // The old file name has to be built before LogoID is overwritten two lines below,
                // or the stale file could not be located for deletion.
                string oldPath = GameController.Instance.UserContent.Detail.UserID + "_" + GameController.Instance.UserContent.Detail.LogoID + ".png";
                HNFileTools.DelFile(Application.persistentDataPath + "/" + oldPath);
                GameController.Instance.UserContent.Detail.LogoID = uint.Parse(logo.ToString());
                string path = GameController.Instance.UserContent.Detail.UserID + "_" + GameController.Instance.UserContent.Detail.LogoID + ".png";
                HNFileTools.WriteFile(Application.persistentDataPath + "/" + path, uploadImage.EncodeToPNG());
                PopMessageView.Instance.ShowPopMessage("上传成功!", 3f);
                Sprite headSprite = Sprite.Create(uploadImage, new Rect(0, 0, uploadImage.width, uploadImage.height), new Vector2(0, 0));
                IconImage.sprite = headSprite;
                PersonInfoWindow.Instance.SetUserIcon(headSprite);
            }
            catch (Exception e)
            {
                HNLogger.Log(e.Message + "\n\n" + e.StackTrace, null, null);
            }
        }

        /// <summary>
        /// Only the response string is captured here; parsing, file writes and sprite creation
        /// happen inside the action passed to Loom.DispatchToMainThread.
        /// </summary>
        void UpLoadPhotoCallback(HNHttpDwon down)
        {
            HNLogger.Log("down = " + down,null,null);
            string text = down.GetResponseText();
            HNLogger.Log("text = " + text,null,null);

            Loom.DispatchToMainThread(() =>
            {
                PhotoCallBackInMain(text);
            });
        }

        /// <summary>
        /// Shows the chosen image as a preview before the server answers, then posts action
        /// SavePic, the user id and the PNG bytes as base64 to the upload URL; UpLoadPhotoCallback
        /// receives the reply. It is reached from SelectUserIcon with a cached hall sprite and from
        /// UpLoadPhoto with a file loaded from disk.
        /// </summary>
        void StartUpLoad(Texture2D texture)
        {
            TextTipView.Instance.ShowTip("正在上传头像", true);
            uploadImage = texture;
            byte[] imgData = uploadImage.EncodeToPNG();
            Sprite headSprite = Sprite.Create(uploadImage, new Rect(0, 0, uploadImage.width, uploadImage.height), new Vector2(0, 0));
            IconImage.sprite = headSprite;
            HNHttpDwon down = HNHttpDwon.DoPost(HNSingleton<WebConfig>.Instance.GetUpLoadImageURL(), UpLoadPhotoCallback);
            down.AddPostParam("action", "SavePic");
            down.AddPostParam("userid", GameController.Instance.UserContent.Detail.UserID.ToString());
            down.AddPostParam("img", System.Convert.ToBase64String(imgData));
            down.StartDown();
        }
        /// <summary>
        /// Yields until the WWW request finishes, then uploads whatever texture it produced.
        /// </summary>
        IEnumerator UpLoadPhoto(string path)
        {
            HNLogger.Log("image path " + path, null, null);
            WWW www = new WWW(path);
            yield return www;
            StartUpLoad(www.texture);
        }
        /// <summary>
        /// The message is only logged; the image is always read from a fixed image.png, under
        /// persistentDataPath on devices and under the project's Assets/image folder in the Windows
        /// editor.
        /// </summary>
        void ChangePhotoCallback(System.Object msg)
        {
            HNLogger.Log("ChangePhotoCallback....................."+ msg,null,null);
            string path = "file://" + Application.persistentDataPath + "/image.png";
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = "file://" + Application.dataPath + "/image/image.png";
            }
            StartCoroutine(UpLoadPhoto(path));
        }
        void OnClickChangePhoto()
        {
            // Passes the "TakePhoto" action and ChangePhotoCallback, wrapped in an EVENT_ELEMENT,
            // to the Android platform helper.
            GarreTro.AndroidPlatformUtil.instance.OpenPhotoCallAndroid("TakePhoto", new EVENT_ELEMENT(ChangePhotoCallback));
        }

        /// <summary>
        /// param is taken as a sprite name in the "hall/others" resource group, and that sprite's
        /// whole texture is uploaded as the new avatar.
        /// </summary>
        public void SelectUserIcon(System.Object param)
        {
            Texture2D dest = HNSingleton<ResourceCacheManager>.Instance.GetSprite(param.ToString(), "hall/others").texture;
            StartUpLoad(dest);
        }

        /// <summary>
        /// This opener and the two below start the close tween, then pass this GameObject to the
        /// matching prop-window method.
        /// </summary>
        void ShowModifyWindow()
        {
            CloseWindow();
            HallUIControl.Instance.PropWindow.ShowModifyPassWindow(this.gameObject);
        }
        void ShowBindWindow()
        {
            CloseWindow();
            HallUIControl.Instance.PropWindow.ShowBindPhoneWindow(this.gameObject);
        }
        void ShowIconModifyWindow()
        {
            CloseWindow();
            HallUIControl.Instance.PropWindow.ShowModifyHeadIconWindow(this.gameObject);
        }
        /// <summary>
        /// Runs on every enable, so values changed elsewhere appear when the window reopens. The
        /// slider is 0 when IsBoy is false and 1 when it is true, with textNan visible only at 1.
        /// The phone widgets work in pairs: exactly one of BindButton and CancelBindButton, and one
        /// of PhoneNumText and PhoneNone, is active.
        /// </summary>
        void ShowInfo()
        {
            IconImage.sprite = PersonInfoWindow.Instance.GetIconSprite();
            UserInterface.UserInfo content = GameController.Instance.UserContent.Detail;
            UserIdText.text = content.UserID.ToString();
            LoginNameText.text = content.Account;
            GoldText.text = UtilsTool.GetMoneyStringByLong(content.Money);
            DiamondText.text = UtilsTool.GetMoneyStringByLong(content.Diamond);
            NickNameText.text = GameController.Instance.UserContent.Detail.NickName;
            if (!content.IsBoy)
            {
                sliderSex.value = 0;
                textNan.gameObject.SetActive(false);
            }
            else
            {
                sliderSex.value = 1;
                textNan.gameObject.SetActive(true);
            }

            UserInterface.UserInfo user = GameController.Instance.UserContent.Detail;
            BindButton.gameObject.SetActive(!user.IsPhoneBind);
            CancelBindButton.gameObject.SetActive(user.IsPhoneBind);
            PhoneNumText.gameObject.SetActive(user.IsPhoneBind);
            PhoneNone.gameObject.SetActive(!user.IsPhoneBind);
            if (user.IsPhoneBind)
            {
                PhoneNumText.text = user.PhoneNum;
            }
            signatureInput.text = user.Sign;
        }
        /// <summary>
        /// A slider value above 0.5 animates to 0 and sends ModifySex(false); otherwise it animates
        /// to 1 and sends ModifySex(true). The request and its tip are issued only in OnComplete,
        /// after the 0.2 s snapping tween, while delayHide starts at once to toggle textNan and
        /// then watch the tip.
        /// </summary>
        void onSwitchMusicClick()
        {
            if (sliderSex.value > 0.5f)
            {
                sliderSex.DOValue(0.0f, 0.2f, true).OnComplete(() =>
                {
                    //修改
                    HNSingleton<PersonalCenter>.Instance.ModifySex(false);
                    TextTipView.Instance.ShowTip("正在上传修改", true);
                }
                );
                StartCoroutine(delayHide(textNan, 0.05f, false));
            }
            else
            {
                textNan.gameObject.SetActive(false);
                sliderSex.DOValue(1.0f, 0.2f, true).OnComplete(() =>
                {
                    HNSingleton<PersonalCenter>.Instance.ModifySex(true);
                    TextTipView.Instance.ShowTip("正在上传修改", true);
                }
                );
                StartCoroutine(delayHide(textNan, 0.08f, true));
            }
        }

        /// <summary>
        /// After time seconds it calls SetActive(bHide) on t, so true makes the text visible. It
        /// then polls each frame. It stops as soon as the tip is not showing, or once accumulated
        /// deltaTime exceeds 5 s, in which case it hides the tip and shows a connection-failure
        /// popup. For example, if the tip never clears, that popup appears about 5 s after the
        /// initial delay.
        /// </summary>
        IEnumerator delayHide(Text t, float time, bool bHide)
        {
            float timeOut = 0;
            yield return new WaitForSeconds(time);
            t.gameObject.SetActive(bHide);

            while (true)
            {
                timeOut += Time.deltaTime;
                if (!TextTipView.Instance.isShowing)
                {
                    yield break;
                }
                if (timeOut > 5)
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("连接服务器失败", 1f);
                    yield break;
                }
                yield return null;
            }
        }
        void BtnWechatEditClick()
        {
            PopMessageView.Instance.ShowPopMessage("绑定微信功能暂未开放", 1f);
        }
        /// <summary>
        /// Re-locks the field, rejects values longer than 12 characters with a popup, and sends
        /// nothing when the value equals tempEditString.
        /// </summary>
        void EndWechatEdit(string value)
        {
            wechatInput.interactable = false;
            if (value.Length > 12)
            {
                PopMessageView.Instance.ShowPopMessage("微信最长不能超过12个字符");
                return;
            }
            if (value == tempEditString)
            {
                return;
            }
            HNSingleton<PersonalCenter>.Instance.ModifyWechat(value);
        }
        /// <summary>
        /// Saves the current text so EndSignatureEdit can skip an unchanged value, then unlocks and
        /// focuses the field.
        /// </summary>
        void BtnSignatureEditClick()
        {
            tempEditString = signatureInput.text;
            signatureInput.interactable = true;
            signatureInput.ActivateInputField();
        }
        /// <summary>
        /// Length counts UTF-16 characters, so the 24 limit applies equally to Chinese and Latin
        /// text. An over-long value is not sent but stays in the field until ShowInfo resets it to
        /// user.Sign on the next open.
        /// </summary>
        void EndSignatureEdit(string value)
        {
            signatureInput.interactable = false;
            if (value.Length > 24)
            {
                PopMessageView.Instance.ShowPopMessage("个性签名最长不能超过24个汉字");
                return;
            }
            if (value == tempEditString)
            {
                return;
            }
            HNSingleton<PersonalCenter>.Instance.ModifySignature(value);
        }

        void ShowNickname()
        {
            ModifyNickPanel.gameObject.SetActive(false);
            NormalNickPanel.gameObject.SetActive(true);
        }



        /// <summary>
        /// Editing is allowed only while CanEditNickName is true; otherwise a popup is shown. When
        /// allowed, the window is deactivated at once without the close tween, and
        /// HallPrpWindowManager opens the separate nickname window.
        /// </summary>
        void ShowModifyNickUI()
        {
            if (!GameController.Instance.UserContent.Detail.CanEditNickName)
            {
                PopMessageView.Instance.ShowPopMessage("每人只能修改一次昵称", 1f);
                return;
            }
            Hide();
            HallPrpWindowManager.Instance.ShowModifyNicknameWindow(this.gameObject);
        }

        /// <summary>
        /// Reads NickInput rather than the newNickname field. A name containing a space or shorter
        /// than 3 characters is rejected with a popup; otherwise the window closes and
        /// ModifyNickName is sent.
        /// </summary>
        void ChangeNickname()
        {
            string newNickname = NickInput.text;
            if (string.IsNullOrEmpty(newNickname))
            {
                ModifyNickPanel.gameObject.SetActive(false);
                NormalNickPanel.gameObject.SetActive(true);
            }
            if (newNickname.Contains(" "))
            {
                PopMessageView.Instance.ShowPopMessage("昵称不能包含空格.");
                return;
            }
            if (newNickname.Length < 3)
            {
                PopMessageView.Instance.ShowPopMessage("昵称至少由6个字符组成.");
                return;
            }
            CloseWindow();
            HNSingleton<PersonalCenter>.Instance.ModifyNickName(newNickname);
        }

        void ShowSex()
        {

        }
        /// <summary>
        /// BindResult is registered before BindPhone(false, ...) is sent with the stored number, so
        /// the unbind reply finds a handler; BindResult clears it again.
        /// </summary>
        void CancleBindPhone()
        {

            TextTipView.Instance.ShowTip("正在解绑手机", true);
            HNSingleton<PersonalCenter>.Instance.AddBingCallback(BindResult);
            string phone = GameController.Instance.UserContent.Detail.PhoneNum;
            HNSingleton<PersonalCenter>.Instance.BindPhone(false, phone);
        }

        /// <summary>
        /// A type of 0 is handled as the unbind reply. A result of 0 means success and clears
        /// PhoneNum and IsPhoneBind on the shared user detail; any other result selects the
        /// verification-failure text. Other types keep the generic tip, and the callback is cleared
        /// only for type 0. The popup and the close are run through Loom.DispatchToMainThread.
        /// </summary>
        void BindResult(uint type, uint result)
        {
            string tip = "未知错误";
            if (type == 0)
            {
                tip = result == 0 ? "取消绑定成功" : "验证码不通过";
                HNSingleton<PersonalCenter>.Instance.ClearBingCallback();
                if (result == 0)
                {
                    UserInterface.UserInfo user = GameController.Instance.UserContent.Detail;
                    user.PhoneNum = string.Empty;
                    user.IsPhoneBind = false;
                }
            }

            Loom.DispatchToMainThread(() =>
            {
                PopMessageView.Instance.ShowPopMessage(tip);
                CloseWindow();
            });
        }
        /// <summary>
        /// Hide runs from the tween's OnComplete, so the object stays active for 0.5 s and
        /// OnDisable fires only after the shrink.
        /// </summary>
        void CloseWindow()
        {
            bg.DOScale(Vector3.zero, 0.5f).OnComplete(Hide);
        }
        void Hide()
        {
            this.gameObject.SetActive(false);
        }
        void AddListen()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResult);
        }
        /// <summary>
        /// The null check keeps OnDisable from throwing when no EventCenter instance exists.
        /// </summary>
        void RemoveListen()
        {
            if (null != HNBehaviourSingleton<EventCenter>.Instance)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_ModifyUserInfoResult_Event, HandlerModifyResult);
            }
        }

        /// <summary>
        /// Hides the pending tip first, for every reply type. The cast assumes each
        /// Hall_ModifyUserInfoResult_Event is a HNHallModifyUserInfoResultEvent. A successful
        /// nickname change also switches back to the normal nickname panel.
        /// </summary>
        void HandlerModifyResult(IEvent evt)
        {
            TextTipView.Instance.Hide();
            // Every branch reports failure when e.Result is false.
            HallEvent.HNHallModifyUserInfoResultEvent e = evt as HallEvent.HNHallModifyUserInfoResultEvent;
            if (e.MotifyType == ModifyType.ModifyNickname || e.MotifyType == ModifyType.ModifySex)
            {
                if (e.Result)
                {
                    if (e.MotifyType == ModifyType.ModifyNickname)
                    {

                        PopMessageView.Instance.ShowPopMessage("成功修改昵称!");
                        ShowNickname();
                    }
                    else
                    {

                        PopMessageView.Instance.ShowPopMessage("成功修改性别!", 1f);
                        ShowSex();
                    }
                }
                else
                {
                    PopMessageView.Instance.ShowPopMessage("修改失败");
                }
            }
            if (e.MotifyType == ModifyType.ModifyWechat)
            {
                PopMessageView.Instance.ShowPopMessage(e.Result ? "成功修改微信!" : "修改失败", 1f);
            }
            if (e.MotifyType == ModifyType.ModifySign)
            {
                PopMessageView.Instance.ShowPopMessage(e.Result ? "成功修改个性签名!" : "修改失败", 1f);
            }

        }


        /// <summary>
        /// Clears the flag set in OnEnable and drops the subscription, so a hidden window no longer
        /// shows popups for modify results.
        /// </summary>
        void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
            RemoveListen();
        }

    }

}
