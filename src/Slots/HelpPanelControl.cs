/*
 * Drives a two-page help panel. Front and Back switch the BG image between BGSprites[0] and
 * BGSprites[1]. Close resets the panel to the first page and hides it, so it always reopens on
 * that page. Children are found in Awake and listeners are added in Start.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Slots
{
    public class HelpPanelControl : MonoBehaviour
    {
        private Button Front;

        private Button Back;

        private Button Close;

        private Image BG;

        /// <summary>
        /// Needs at least two sprites; index 0 is the first page and index 1 the second.
        /// </summary>
        public Sprite[] BGSprites;

        void Awake()
        {
            FindChild();
        }
        void FindChild()
        {
            Front = transform.Find("Panel/Front").GetComponent<Button>();
            Back = transform.Find("Panel/Back").GetComponent<Button>();
            Close = transform.Find("Panel/Close").GetComponent<Button>();
            BG = transform.Find("Panel/BG").GetComponent<Image>();
        }
        // Use this for initialization
        void Start()
        {
            AddClickFuc();
        }

        void AddClickFuc()
        {
            Front.onClick.AddListener(FrontFuc);
            Back.onClick.AddListener(BackFuc);
            Close.onClick.AddListener(CloseFuc);
        }

        void FrontFuc()
        {
            BtnController.Instance.BtnClickSound();
                // When the requested page is already shown the method returns early, but the click
                // sound has already played.
                if (BG.sprite == BGSprites[0])
                {
                    return;
                }
                BG.sprite = BGSprites[0];
            
        }

        void BackFuc()
        {
            BtnController.Instance.BtnClickSound();
                if (BG.sprite == BGSprites[1])
                {
                    return;
                }
                BG.sprite = BGSprites[1];
            
        }

        void CloseFuc()
        {
            BtnController.Instance.BtnClickSound();
            // Resetting to the first page before hiding means the next open from the help button
            // starts on page one.
            BG.sprite = BGSprites[0];

            this.gameObject.SetActive(false);
        }
    }
}
