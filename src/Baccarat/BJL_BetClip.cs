/*
 * Runs the chip-selection row found under "DownUI/Chips". Each chip click stores the chosen chip
 * in an instance field and in a shared static index, then highlights the clicked button green and
 * resets the previous one to white. Awake must run before DisableButton or EnableButton, because
 * both look up children of RootUI, which Awake assigns. The repeat button changes the chip type
 * but not the static index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Baccarat
{
    public class BJL_BetClip : BJL_UIBehaviour
    {
        /// <summary>
        /// Static, so every instance shares one value, and each Awake resets it to -1. Clicks set
        /// it to 0 through 5 for the six chips in ascending order, for example Chip5000 gives 2.
        /// </summary>
        public static int ChouMaType;

        /// <summary>
        /// 上一个点击的按钮
        /// </summary>
        GameObject _last_obj = null;

        /// <summary>
        /// Stays ClipUnknow until the first chip click.
        /// </summary>
        ClipType _select_type = ClipType.ClipUnknow;

        void Awake()
        {
            ChouMaType = -1;
            // transform.Find returns null for a missing path, so reading .gameObject here throws
            // if "DownUI/Chips" does not exist.
            GameObject go = this.gameObject.transform.Find("DownUI/Chips").gameObject;
            RootUI = go;
            BindObjectClick("Chip100", onClip100Click);
            BindObjectClick("Chip1000", onClip1000Click);
            BindObjectClick("Chip5000", onClip5000Click);
            BindObjectClick("Chip1W", onClip1WClick);
            BindObjectClick("Chip5W", onClip5WClick);
            BindObjectClick("Chip10W", onClip10WClick);
            BindObjectClick("ChipRepeat", onRepeatClick);
        }

        public ClipType SelectType
        {
            get { return _select_type; }
        }

        /// <summary>
        /// Does nothing for a null object or for a second click on the button already selected. The
        /// previous button is whitened before the new one is checked for an Image.
        /// </summary>
        void selectButton(GameObject go)
        {
            if (go != null && _last_obj != go)
            {
                if (_last_obj != null)
                {
                    var img = _last_obj.GetComponent<Image>();
                    if (img != null)
                    {
                        img.color = Color.white;
                    }
                }
                var im = go.GetComponent<Image>();
                if (im != null)
                {
                    im.color = Color.green;
                    // _last_obj moves only when the new button has an Image. A button without one
                    // whitens the old button but leaves it recorded as the last selection.
                    _last_obj = go;
                }
            }
        }

        void onClip100Click(GameObject go)
        {
            _select_type = ClipType.Clip100;
            ChouMaType = 0;
            selectButton(go);
        }

        void onClip1000Click(GameObject go)
        {
            _select_type = ClipType.Clip1000;
            ChouMaType = 1;

            selectButton(go);
        }

        void onClip5000Click(GameObject go)
        {
            _select_type = ClipType.Clip5000;
            ChouMaType = 2;
            selectButton(go);
        }
        void onClip1WClick(GameObject go)
        {
            _select_type = ClipType.Clip1W;

            ChouMaType = 3;
            selectButton(go);
        }

        void onClip5WClick(GameObject go)
        {
            _select_type = ClipType.Clip5W;
            ChouMaType = 4;

            selectButton(go);
        }

        void onClip10WClick(GameObject go)
        {
            _select_type = ClipType.Clip10W;
            ChouMaType = 5;

            selectButton(go);
        }

        void onRepeatClick(GameObject go)
        {
            // ChouMaType keeps the value of the last chip clicked, so code reading the static
            // index still sees that chip while repeat is selected.
            _select_type = ClipType.ClipRepeat;

            selectButton(go);
        }


        /// <summary>
        /// 禁用button
        /// </summary>
        public void DisableButton()
        {
            // Hides only the six chip buttons. ChipRepeat and the current highlight are left as
            // they are.
            GameObject chip100 = RootUI.gameObject.transform.Find("Chip100").gameObject;
            GameObject chip1000 = RootUI.gameObject.transform.Find("Chip1000").gameObject;
            GameObject chip5000 = RootUI.gameObject.transform.Find("Chip5000").gameObject;
            GameObject chip1w = RootUI.gameObject.transform.Find("Chip1W").gameObject;
            GameObject chip5w = RootUI.gameObject.transform.Find("Chip5W").gameObject;
            GameObject chip10w = RootUI.gameObject.transform.Find("Chip10W").gameObject;
            chip100.SetActive(false);
            chip1000.SetActive(false);
            chip5000.SetActive(false);
            chip1w.SetActive(false);
            chip5w.SetActive(false);
            chip10w.SetActive(false);
        }


        /// <summary>
        /// 启用button
        /// </summary>
        public  void EnableButton()
        {
            // Shows the same six buttons again. The selection and the green highlight survive a
            // disable and enable cycle.
            GameObject chip100 = RootUI.gameObject.transform.Find("Chip100").gameObject;
            GameObject chip1000 = RootUI.gameObject.transform.Find("Chip1000").gameObject;
            GameObject chip5000 = RootUI.gameObject.transform.Find("Chip5000").gameObject;
            GameObject chip1w = RootUI.gameObject.transform.Find("Chip1W").gameObject;
            GameObject chip5w = RootUI.gameObject.transform.Find("Chip5W").gameObject;
            GameObject chip10w = RootUI.gameObject.transform.Find("Chip10W").gameObject;
            chip100.SetActive(true);
            chip1000.SetActive(true);
            chip5000.SetActive(true);
            chip1w.SetActive(true);
            chip5w.SetActive(true);
            chip10w.SetActive(true);
        }

        void Start()
        {
        }

        void Update()
        {

        }

    }

}
