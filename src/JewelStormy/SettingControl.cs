/*
 * Settings panel that turns background music and sound effects on or off by setting the shared
 * audio manager's volume to 1 or 0.
 */
using UnityEngine;

namespace JewelStormy
{
    public class SettingControl : MonoBehaviour
    {
        public void CloseWindow()
        {
            gameObject.SetActive(false);
        }

        public void SetBackgroundMusicEnable(bool isEnable)
        {
            // Only full volume or silence is used here, with no level in between.
            float volume = 1;
            if (!isEnable)
            {
                volume = 0;
            }

            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetBackgroundVolume(volume);
        }

        public void SetSoundEffectEnable(bool isEnable)
        {
            float volume = 1;
            if (!isEnable)
            {
                volume = 0;
            }

            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.SetSoundVolume(volume);
        }
    }
}
