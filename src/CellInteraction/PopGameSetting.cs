/*
 * Shows the in-game settings pop-up, which switches background music and sound effects through the
 * audio manager and offers quit, return-to-hall and close actions. ShowOptions creates the page
 * from its prefab and stores an optional callback. GameObjectBind looks up the buttons by child
 * path, wires their click handlers and calls SetButtons so the visible toggles match the current
 * volumes. Each toggle pair works as a swap: one button of a pair is active at a time, and a click
 * sets the volume to 0 or 1 and flips which button shows. Quit and return-to-hall push their event
 * first and then close the page through the same path as the close button, which runs the stored
 * callback before Dispose.
 */
using UnityEngine;
using Tools;
using CellInteraction;
using UnityEngine.UI;
using RoomInterface;
using ClientPlat;

namespace CellInteraction
{
    public class PopGameSetting : UIPageBase
    {
        //背景音乐开
        private Button B_MusicOn;
        //背景音乐关
        private Button B_MusicOff;
        //音效开
        private Button B_EffectOn;
        //音效关
        private Button B_EffectOff;
        //退出游戏
        private Button B_QuitGame;
        //返回大厅
        private Button B_ReturnHall;
        //关闭
        private Button B_Close;

        //结束回调
        CallBack _complateCall;

        /// <summary>
        /// Any volume above zero counts as on. With a background volume of 0.5, the music "on"
        /// button is hidden and the "off" button is shown, so the visible button is the one that
        /// would change the current state.
        /// </summary>
        void SetButtons()
        {
            float backgroundVolume = HNBehaviourSingleton<HNAudioManager>.Instance.BackgroundVolume;
            float soundVolume = HNBehaviourSingleton<HNAudioManager>.Instance.SoundVolume;
            if (backgroundVolume > 0)
            {
                B_MusicOn.gameObject.SetActive(false);
                B_MusicOff.gameObject.SetActive(true);
            }
            else
            {
                B_MusicOn.gameObject.SetActive(true);
                B_MusicOff.gameObject.SetActive(false);
            }
            if (soundVolume > 0)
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

        protected override void GameObjectBind()
        {
            B_MusicOn = RichBehaver.SearchChild<Button>(transform, "MusicSetting/music_button/open");
            B_MusicOff = RichBehaver.SearchChild<Button>(transform, "MusicSetting/music_button/close");
            B_EffectOn = RichBehaver.SearchChild<Button>(transform, "MusicSetting/effect_button/open");
            B_EffectOff = RichBehaver.SearchChild<Button>(transform, "MusicSetting/effect_button/close");
            // The three option buttons get their click handlers from BindButtonClick. The four
            // toggle buttons are only looked up above and get their listeners below, so
            // SearchChild must find all four or the AddListener calls throw.
            B_QuitGame = RichBehaver.BindButtonClick(transform, "Options/btn_return", OnQuitGameClick);
            B_ReturnHall = RichBehaver.BindButtonClick(transform, "Options/btn_quite", OnReturnHallClick);
            B_Close = RichBehaver.BindButtonClick(transform, "Options/btn_close", OnCloseClick);

            
            // Listeners are added before SetButtons runs, so each toggle pair is wired and in its
            // correct visible state by the time the page is shown.
            B_MusicOn.onClick.AddListener(musicOn);
            B_MusicOff.onClick.AddListener(musicOff);
            B_EffectOn.onClick.AddListener(effectOn);
            B_EffectOff.onClick.AddListener(effectOff);
            SetButtons();
        }

        void OnQuitGameClick()
        {
            // The quit notification needs both a connect detail, for the game name id, and a live
            // connection; without them the page is only closed.
            if (ClientPlat.RoomSocket.Instance.ConnectDetail != null && ClientPlat.RoomSocket.Instance.ConnectState)
            {
                RoomInterface.NotifyCallGameQuitEvent notifyEvent = new RoomInterface.NotifyCallGameQuitEvent();
                notifyEvent.GameNameID = ClientPlat.RoomSocket.Instance.ConnectDetail.nameId;
                PushEvent(notifyEvent);
            }
            OnCloseClick();
        }

        void OnReturnHallClick()
        {
            HallEvent.HNHallQuitGameEvent evt = new HallEvent.HNHallQuitGameEvent();
            PushEvent(evt);
            OnCloseClick();
        }

        /// <summary>
        /// This is the shared close path. The callback runs before Dispose; with no callback the
        /// page is just disposed.
        /// </summary>
        void OnCloseClick()
        {
            if (_complateCall != null)
            {
                _complateCall();
            }
            Dispose();
        }

        /// <summary>
        /// 音效关
        /// </summary>
        void effectOff()
        {
            // Volume is set to exactly 0 or 1, so any partial volume becomes full on the next "on"
            // click.
            HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(0);
            B_EffectOff.gameObject.SetActive(false);
            B_EffectOn.gameObject.SetActive(true);
        }
        /// <summary>
        /// 音效开
        /// </summary>
        void effectOn()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(1);
            B_EffectOff.gameObject.SetActive(true);
            B_EffectOn.gameObject.SetActive(false);
        }
        /// <summary>
        /// 背景音乐关
        /// </summary>
        void musicOff()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(0);
            B_MusicOff.gameObject.SetActive(false);
            B_MusicOn.gameObject.SetActive(true);
        }
        /// <summary>
        /// 背景音乐开
        /// </summary>
        void musicOn()
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(1);
            B_MusicOff.gameObject.SetActive(true);
            B_MusicOn.gameObject.SetActive(false);
        }

        protected override void Init()
        {
            type = UIType.PopUp;
            uiCollider = UICollider.None;
            mode = UIMode.DoNothing;
        }

        //实例化
        public static PopGameSetting ShowOptions(CallBack call = null)
        {
            // Creates the page from its prefab path and keeps the callback for OnCloseClick; a
            // null callback means closing only disposes the page.
            PopGameSetting content = PopGameSetting.Create<PopGameSetting>("PopPrefabs/PageGameOption");
            content._complateCall = call;
            return content;
        }
    }
}
