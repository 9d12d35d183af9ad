/*
 * Highlights the winning bet area. Awake turns off every light and both Spine animations.
 * ShowLight turns on the black or red light, adds c_light for the center results, and plays the
 * matching Spine animation. Any other WinArea value changes nothing.
 */
using UnityEngine;

namespace RFB
{
    public class WinAreaShowController : MonoBehaviour
    {
        public GameObject b_light;
        public GameObject r_light;
        public GameObject c_light;
        public GameObject blackCG;
        public GameObject redCG;

        void Awake()
        {
            b_light.SetActive(false);
            r_light.SetActive(false);
            c_light.SetActive(false);
            blackCG.SetActive(false);
            redCG.SetActive(false);

        }

        public void ShowLight(WinArea area)
        {

            switch (area)
            {
                case WinArea.BlackArea:
                    b_light.SetActive(true);
                    ShowCardWin(0);
                    break;
                case WinArea.RedArea:
                    r_light.SetActive(true);
                    ShowCardWin(1);
                    break;
                case WinArea.BlackCenter:
                    b_light.SetActive(true);
                    c_light.SetActive(true);
                    ShowCardWin(0);
                    break;
                case WinArea.RedCenter:
                    r_light.SetActive(true);
                    c_light.SetActive(true);
                    ShowCardWin(1);
                    break;
                default:

                    break;
            }
        }
        private void ShowCardWin(byte blackwin)
        {
            // 0 selects the black animation and any other value selects the red one. The clip
            // named "animation" plays once on track 0.
            if (blackwin == 0)
            {
                blackCG.SetActive(true);
                Spine.Unity.SkeletonGraphic ske = blackCG.GetComponent<Spine.Unity.SkeletonGraphic>();
                 Spine.AnimationState aniState = ske.AnimationState;
                 aniState.SetAnimation(0, "animation", false);
                // Invoke finds HideCG by its name, so renaming that method stops the hiding
                // without any error. After two seconds both animations hide, but the lights stay
                // on.
                Invoke("HideCG",2f);
            }
            else
            {
                redCG.SetActive(true);
                Spine.Unity.SkeletonGraphic ske = redCG.GetComponent<Spine.Unity.SkeletonGraphic>();
                Spine.AnimationState aniState = ske.AnimationState;
                aniState.SetAnimation(0, "animation", false);
                Invoke("HideCG", 2f);
            }
        }

        private void HideCG()
        {
            blackCG.SetActive(false);
            redCG.SetActive(false);
        }

    }
}
