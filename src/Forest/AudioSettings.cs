/*
 * Settings panel with music and sound sliders: the sliders are found once in Awake, reloaded from
 * HNAudioManager's current volumes each time the panel is enabled, and written back only when Sure
 * is pressed.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Forest
{
    public class AudioSettings : MonoBehaviour
    {
        /// <summary>
        /// 音乐
        /// </summary>
        [HideInInspector]
        public Slider MusicSlider;
        /// <summary>
        /// 音效
        /// </summary>
        [HideInInspector]
        public Slider SoundSlider;

        void Awake()
        {
            FindChild();
        }
        /// <summary>
        /// 查找子节点
        /// </summary>
        void FindChild()
        {
            // The children musicSlider and SoundSlider must exist with Slider components, or these
            // lookups throw.
            Transform musicChild = transform.Find("musicSlider");
            MusicSlider = musicChild.gameObject.GetComponent<Slider>();
            Transform SoundChild = transform.Find("SoundSlider");
            SoundSlider = SoundChild.gameObject.GetComponent<Slider>();
        }

        /// <summary>
        /// Runs on every show, so slider moves discarded by cansel are reset to the stored volumes
        /// next time.
        /// </summary>
        public void OnEnable()
        {
            MusicSlider.value = Tools.HNBehaviourSingleton<HNAudioManager>.Instance.BackgroundVolume;
            SoundSlider.value = Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SoundVolume;
        }
        /// <summary>
        /// 取消
        /// </summary>
        public void cansel()
        {
            // Closes without applying the slider values.
            this.gameObject.SetActive(false);
            GameResource.Instance.PlayUISelect();
        }
        /// <summary>
        /// 确认
        /// </summary>
        public void Sure()
        {
            float musicVolume = MusicSlider.value;
            float soundVolume = SoundSlider.value;
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(musicVolume);
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(soundVolume);

            this.gameObject.SetActive(false);
            GameResource.Instance.PlayUISelect();
        }
    }
}
