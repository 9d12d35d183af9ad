/*
 * Settings page showing the player's name, id, login type and app version, with on/off button
 * pairs for music, sound effects and vibration. GameObjectBind resolves child widgets by path and
 * EventBind wires their click handlers. OnEnable syncs the audio pairs with the HNAudioManager
 * volumes, and Refresh fills the user text from SettingContent. In each pair only one button is
 * active, and the visible one is the action its click performs next.
 */
using UnityEngine;
using CellInteraction;
using DG.Tweening;
using UnityEngine.UI;
using ClientPlat;

namespace HallInterface
{
    public class SettingView : UIPageBase
    {
        /// <summary>
        /// Taken from GameController.Instance in Init; SetUserInfo and the navigation handlers read
        /// through it, so it must be set before Refresh or any click.
        /// </summary>
        private SettingContent _Content;
        private Text T_UserName;
        private Text T_UserID;
        private Text T_UserLogin;
        private Text T_AppVersion;
        private Button B_MusicOn;
        private Button B_MusicOff;
        private Button B_EffectOn;
        private Button B_EffectOff;
        private Button B_ShakeOff;
        private Button B_ShakeOn;
        private Button B_SwitchAccount;
        private Button B_GameManager;
        private Button B_Service;
        private Button B_ChangePassword;
        private Button B_OfficalWeb;

        private Button B_Back;
        /// <summary>
        /// Fixes the page behaviour before use and fetches the settings content that SetUserInfo
        /// needs.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            type = UIType.Fixed;
            uiCollider = UICollider.Fuzzy;
            mode = UIMode.HideOther;
            _Content = GameController.Instance.GetContent<SettingContent>();
        }
        public override void Refresh()
        {
            base.Refresh();
            SetUserInfo();
        }

        /// <summary>
        /// Reads userInfo through SettingContent on every call, which goes back to
        /// UserContent.Detail, so the labels show the details current at Refresh time.
        /// </summary>
        private void SetUserInfo()
        {
            T_UserName.text = _Content.userInfo.NickName;
            // Example: a UserID of 1024 shows as "(ID:1024)".
            T_UserID.text = string.Format("(ID:{0})", _Content.userInfo.UserID);
            // The version comes from a numeric literal; under a culture that uses a dot separator,
            // 2.81.ToString() gives "2.81", so the label reads "V2.81".
            T_AppVersion.text = "V"+2.81.ToString() ;
            T_UserLogin.text = GetLoginString();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetButtons();
        }

        /// <summary>
        /// Any volume above zero counts as on. Example: a background volume of 0.5 hides MusicOn
        /// and shows MusicOff, while exactly 0 shows MusicOn. The vibration pair is not touched
        /// here and keeps its current state.
        /// </summary>
        private void SetButtons()
        {
            var musicVolue = Tools.HNBehaviourSingleton<HNAudioManager>.Instance.BackgroundVolume;
            var effectVolore = Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SoundVolume;
            if(musicVolue > 0f)
            {
                B_MusicOn.gameObject.SetActive(false);
                B_MusicOff.gameObject.SetActive(true);
            }
            else
            {
                B_MusicOn.gameObject.SetActive(true);
                B_MusicOff.gameObject.SetActive(false);
            }

            if(effectVolore > 0f)
            {
                B_EffectOn.gameObject.SetActive(false);
                B_EffectOff.gameObject.SetActive(true);
            }
            else
            {
                B_EffectOn.gameObject.SetActive(true);
                B_EffectOff.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Maps the saved "LogType" value to a display label; any value other than the three known
        /// ones gets the fallback text.
        /// </summary>
        private string GetLoginString()
        {
            string loginString = Tools.HNDataSave.Instance.GetString("LogType");
            switch (loginString)
            {
                case "Normal":
                    return "账号登录";
                case "Fast":
                    return "快速登录";
                case "WeiXin":
                    return "微信登录";
                default:
                    return "数据异常";
            }
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            // Shared path prefix for children inside the scroll content; the back button and the
            // Buttons group are bound from the page root instead.
            var nameSpace = "Scroll View/Viewport/Content/";
            T_UserName = Bind<Text>(nameSpace +"PlayerInfo/player_name");
            T_UserID = Bind<Text>(nameSpace+"PlayerInfo/player_id");
            T_UserLogin = Bind<Text>(nameSpace + "PlayerInfo/player_register");
            T_AppVersion = Bind<Text>(nameSpace+ "OtherSetting/version_num");
            B_SwitchAccount = Bind<Button>(nameSpace+"PlayerInfo/switch_count");
            B_MusicOn = Bind<Button>(nameSpace+"MusicSetting/music_button/open");
            B_MusicOff = Bind<Button>(nameSpace+"MusicSetting/music_button/close");
            B_EffectOn = Bind<Button>(nameSpace+"MusicSetting/effect_button/open");
            B_EffectOff = Bind<Button>(nameSpace+"MusicSetting/effect_button/close");
            B_ShakeOn = Bind<Button>(nameSpace+"OtherSetting/shake_button/open");
            B_ShakeOff = Bind<Button>(nameSpace+"OtherSetting/shake_button/close");
            B_Back = Bind<Button>("ButtonBack");
            B_GameManager = Bind<Button>("Buttons/Find_code");
            B_Service = Bind<Button>("Buttons/service");
            B_OfficalWeb = Bind<Button>("Buttons/Website");
            B_ChangePassword = Bind<Button>("Buttons/Change_code");
        }

        protected override void EventBind()
        {
            base.EventBind();
            // The back button runs ActiveBindEvent from the page base; switchAccount runs the same
            // call before changing state.
            B_Back.onClick.AddListener(ActiveBindEvent);
            B_SwitchAccount.onClick.AddListener(switchAccount);
            B_MusicOn.onClick.AddListener(musicOn);
            B_MusicOff.onClick.AddListener(musicOff);
            B_EffectOn.onClick.AddListener(effectOn);
            B_EffectOff.onClick.AddListener(effectOff);
            B_ShakeOn.onClick.AddListener(shakeOn);
            B_ShakeOff.onClick.AddListener(shakeOff);
            B_GameManager.onClick.AddListener(GameManager);
            B_Service.onClick.AddListener(services);
            B_OfficalWeb.onClick.AddListener(officalWeb);
            B_ChangePassword.onClick.AddListener(changPassword);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            B_SwitchAccount.onClick.RemoveListener(switchAccount);
            B_MusicOn.onClick.RemoveListener(musicOn);
            B_MusicOff.onClick.RemoveListener(musicOff);
            B_EffectOn.onClick.RemoveListener(effectOn);
            B_EffectOff.onClick.RemoveListener(effectOff);
            B_ShakeOn.onClick.RemoveListener(shakeOn);
            B_ShakeOff.onClick.RemoveListener(shakeOff);
            B_GameManager.onClick.RemoveListener(GameManager);
            B_Service.onClick.RemoveListener(services);
            B_OfficalWeb.onClick.RemoveListener(officalWeb);
            B_ChangePassword.onClick.RemoveListener(changPassword);
        }

        /// <summary>
        /// Opens the change-password content without hiding this page, unlike GameManager, which
        /// hides first.
        /// </summary>
        void changPassword()
        {
            _Content.gameController.GetContent<ChangePasswordContent>().RequestEnter(null);
        }

        void officalWeb()
        {
            // Both web buttons open addresses held by the WebConfig singleton.
            Application.OpenURL(WebConfig.Instance.HomeWebAddress);
        }

        void services()
        { 
            Application.OpenURL(WebConfig.Instance.ContactUrl);
        }

       void GameManager()
        {
            Hide();
            _Content.gameController.GetContent<GameManagerContent>().RequestEnter(null);
        }

        private void shakeOff()
        {
            B_ShakeOff.gameObject.SetActive(false);
            B_ShakeOn.gameObject.SetActive(true);
        }

        private void shakeOn()
        {
            B_ShakeOff.gameObject.SetActive(true);
            B_ShakeOn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Setting the volume to exactly 0 matches the test in SetButtons, so a later OnEnable
        /// shows the same button pair.
        /// </summary>
        private void effectOff()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(0f);
            B_EffectOff.gameObject.SetActive(false);
            B_EffectOn.gameObject.SetActive(true);
        }

        private void effectOn()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(1f);
            B_EffectOff.gameObject.SetActive(true);
            B_EffectOn.gameObject.SetActive(false);
        }

        private void musicOff()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(0f);
            B_MusicOff.gameObject.SetActive(false);
            B_MusicOn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Restores the volume to full (1f), not to any earlier level.
        /// </summary>
        private void musicOn()
        {
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(1f);
            B_MusicOff.gameObject.SetActive(true);
            B_MusicOn.gameObject.SetActive(false);
        }

        /// <summary>
        /// Leaves this page the same way the back button does, then moves the controller to the
        /// InLogin state.
        /// </summary>
        void  switchAccount()
        {
            ActiveBindEvent();
            _Content.gameController.ChangeState(BLMGameRunState.InLogin);
        }
    }
}
