/*
 * Binds two UI sliders to the background and sound volumes of the shared HNAudioManager.
 */
using UnityEngine.UI;
using Tools;
namespace GoldenDragon
{
    public class VolumeManager : UnityEngine.MonoBehaviour
    {

        public Slider MusicSlider;
        public Slider SoundSlider;

        // Use this for initialization
        void Awake()
        {

        }

        /// <summary>
        /// Runs every time the panel is enabled, so the sliders show the current volumes instead of
        /// the positions left from the last time the panel was open.
        /// </summary>
        public void OnEnable()
        {
            MusicSlider.value = HNBehaviourSingleton<HNAudioManager>.Instance.BackgroundVolume;
            SoundSlider.value = HNBehaviourSingleton<HNAudioManager>.Instance.SoundVolume;
        }

        /// <summary>
        /// Only hides the panel, the same as Sure. Slider changes were already applied and stay as
        /// they are.
        /// </summary>
        public void Cansel()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Applies each slider change at once, with no confirm step.
        /// </summary>
        public void ChangeMusic(float value)
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(value);
        }

        public void ChangeSound(float value)
        {
            HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(value);
        }

        public void Sure()
        {
            this.gameObject.SetActive(false);
        }
    }
}
