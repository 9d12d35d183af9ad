/*
 * Pages through a help window with five pages. Page 1 is the rule text, and pages 2 to 5 each show
 * one image. OnEnable resets to page 1 each time the window is shown, and the buttons move one
 * page at a time and are disabled at either end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    public class HelpWindowControl : MonoBehaviour
    {
        public Text GameRule;
        public Text CurrentPageText;

        public Image HelpImg;
        public Button NextPageButton;
        public Button PreviousPageButton;

        /// <summary>
        /// Holds the images for pages 2 to 5, in that order.
        /// </summary>
        public Sprite[] HelpSprites = new Sprite[4];

        public int CurrentPage = 1;

        void Start()
        {
            NextPageButton.onClick.AddListener(OnNext);
            PreviousPageButton.onClick.AddListener(OnPrevious);
        }
        void OnEnable()
        {
            // Resetting in OnEnable means a reopened window always starts on the rule page.
            Init();
        }

        private void Init()
        {
            CurrentPage = 1;
            SetPage();
            GameRule.gameObject.SetActive(true);
            HelpImg.gameObject.SetActive(false);
            CheckButtonActive();
        }

        private void CheckButtonActive()
        {
            PreviousPageButton.interactable = CurrentPage != 1;
            // The next button is disabled on the last page, 5, so the sprite index below never
            // goes past 3.
            NextPageButton.interactable = CurrentPage != 5;
        }

        private void SetPage()
        {
            CurrentPageText.text = CurrentPage.ToString();
        }

        void OnNext()
        {
            GameResource.Instance.Play("Help");

            CurrentPage++;
            GameRule.gameObject.SetActive(false);
            // Page 2 maps to image 0 and page 5 to image 3.
            int index = CurrentPage - 2;
            HelpImg.sprite = HelpSprites[index];
            HelpImg.gameObject.SetActive(true);
            HelpImg.SetNativeSize();
            CheckButtonActive();

            SetPage();
        }

        void OnPrevious()
        {
            GameResource.Instance.Play("Help");

            CurrentPage--;
            // Going back to page 1 hides the image and shows the rule text again.
            if (CurrentPage > 1)
            {
                GameRule.gameObject.SetActive(false);
                int index = CurrentPage - 2;
                HelpImg.sprite = HelpSprites[index];
                HelpImg.gameObject.SetActive(true);
                HelpImg.SetNativeSize();
            }
            else
            {
                HelpImg.gameObject.SetActive(false);
                GameRule.gameObject.SetActive(true);
            }
            CheckButtonActive();
            SetPage();
        }

        public void CloseWindow()
        {
            gameObject.SetActive(false);
        }
    }
}
