/*
 * Binds the settings panel's music and sound sliders to HNAudioManager and lets the player pick
 * and save one of three hall background tracks. Awake finds the widgets, Start wires the slider
 * callbacks, and each OnEnable re-reads both volumes so the sliders match the audio state. While
 * the panel is open outside a game, it sets HallUIControl.OnPropWindow, and it clears the flag
 * shortly after the panel is disabled.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    public class SystemSettingUI : MonoBehaviour
    {
        Slider slider_music;
        Slider slider_sound;
        ButtonToggleGroup Group;

        void Awake()
        {
            FindChild();
        }
        void Start()
        {
            // The music value is set before its listener is added, so this first assignment does
            // not call SetBackgroundVolume.
            slider_music.value = HNAudioManager.Instance.BackgroundVolume;
            slider_music.onValueChanged.AddListener(SetSystemMusicVolume);
            slider_sound.onValueChanged.AddListener(SetSystemSoundVolum);
        }
        void OnEnable()
        {
            // 同步slider的value
            SetUISliderMusicValue();
            SetUISliderSoundValue();

            // The OnPropWindow flag is changed only in the hall; inside a game it is left alone
            // both on open and on close.
            if (!UIQuitGameControl.Instance.isInGame)
            {
                HallUIControl.Instance.OnPropWindow = true;
            }
        }


        void FindChild()
        {
            slider_music = transform.Find("Content/music/Slider").GetComponent<Slider>();
            slider_sound = transform.Find("Content/Sound/Slider").GetComponent<Slider>();
            Group = transform.Find("Content/Select").GetComponent<ButtonToggleGroup>();
        }


        void SetOnPropWindow()
        {
            if (!UIQuitGameControl.Instance.isInGame)
            {
                HallUIControl.Instance.OnPropWindow = false;
            }
        }

        public void OnDisable()
        {
            // Invoke looks the method up by its string name, so renaming SetOnPropWindow stops the
            // flag from being cleared without any error; the reset runs 0.1 seconds later.
            Invoke("SetOnPropWindow", 0.1f);
        }

        private void ShowSelectMusic()
        {
            Debug.Log("ShowSelectMusic");
            // Reads the same key the Select methods write; with nothing saved, BGM3 is treated as
            // the selection.
            string musicName = HNDataSave.Instance.GetString("HallBackgroundMusic");
            if (string.IsNullOrEmpty(musicName))
                musicName = "BGM3";
            Group.DefaultSelectKeky = musicName;
            Group.SelectItem(musicName);
        }

        public void SetSystemMusicVolume(float value)
        {
            HNAudioManager.Instance.SetBackgroundVolume(value);
        }

        public void SetSystemSoundVolum(float value)
        {
            HNAudioManager.Instance.SetSoundVolume(value);
        }

        private void SetUISliderMusicValue()
        {
            slider_music.value = HNAudioManager.Instance.BackgroundVolume;
        }

        private void SetUISliderSoundValue()
        {
            slider_sound.value = HNAudioManager.Instance.SoundVolume;
        }

        /// <summary>
        /// Muting sets the volume to 0 without moving the slider, so unchecking restores the level
        /// the slider still holds.
        /// </summary>
        public void SetMusicSilence(bool isChecked)
        {
            if (isChecked)
            {
                HNAudioManager.Instance.SetBackgroundVolume(0);
            }
            else
            {
                HNAudioManager.Instance.SetBackgroundVolume(slider_music.value);
            }
        }
        public void SetSoundSilence(bool isChecked)
        {
            Debug.Log(isChecked);
            if (isChecked)
            {
                HNAudioManager.Instance.SetSoundVolume(0);
            }
            else
            {
                HNAudioManager.Instance.SetSoundVolume(slider_sound.value);
            }
        }
        /// <summary>
        /// Toggle callbacks fire for both on and off; only the on event plays the track and saves
        /// its name under HallBackgroundMusic.
        /// </summary>
        public void Select1(bool isSelect)
        {
            if (isSelect)
            {
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                Tools.HNSingleton<HNAudioResource>.Instance.PlayBackground("BGM1");
                HNDataSave.Instance.SetString("HallBackgroundMusic", "BGM1");
            }
        }

        public void Select2(bool isSelect)
        {
            if (isSelect)
            {
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                Tools.HNSingleton<HNAudioResource>.Instance.PlayBackground("BGM2");
                HNDataSave.Instance.SetString("HallBackgroundMusic", "BGM2");
                
            }
        }

        public void Select3(bool isSelect)
        {
            if (isSelect)
            {
                Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
                Tools.HNSingleton<HNAudioResource>.Instance.PlayBackground("BGM3");
                HNDataSave.Instance.SetString("HallBackgroundMusic", "BGM3");
                
            }
        }
        public void SetUIFalse()
        {
            // Needs a UIOnDisableTween on the same object; the panel is closed through that tween
            // rather than deactivated directly here.
            GetComponent<UIOnDisableTween>().PlayDisableTween();
        }
    }
}
