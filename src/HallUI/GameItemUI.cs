/*
 * One row in the game manager window: the game's name, a selection toggle, and a download panel
 * with a button and progress slider when the game is not installed. SetGame binds the game and its
 * GameManagerUI owner. Selection changes are checked against the owner, which needs at least one
 * selected row. Downloads run as a queue: DownAsset and SureDown add the row to the owner, and the
 * owner calls StartDown when a slot is free. CheckProcess then polls AssetMultiDown every frame,
 * and DownComplete or OnError report DownGameOver back so the next queued row can start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ShareData;
using DG.Tweening;
using Tools;
using ClientPlat;
using AssetsManager;

namespace HallUI
{
    public class GameItemUI : MonoBehaviour
    {
        [SerializeField]
        Text GameNameText;


        [SerializeField]
        Transform SelectPanel;

        [SerializeField]
        Transform DownPanel;

        Transform WatingDownTip;
        GameManagerUI manager;

        Slider DownSlider;
        Toggle SelectToggle;
        Button DownButton;

        public INameInfo Game;
        int NameId;

        bool alreadyFindChild = false;

        private AssetMultiDown multiDown;

        public bool isSelect;

        /// <summary>
        /// multiDown is created after FindChild and reports failures through OnError, so a failed
        /// download comes back to this row.
        /// </summary>
        void Awake()
        {
            FindChild();
            multiDown = new AssetMultiDown();
            multiDown.OnError = OnError;
        }

        public void OnEnable()
        {
            // Both flags are reset before ShowInfo; if multiDown still reports an active download,
            // ShowInfo sets isDowning again and resumes progress polling.
            isDowning = false;
            isWaiting = true;
            ShowInfo();
        }

        public void OnDisable()
        {
        }

        /// <summary>
        /// True while the row's downloader reports unfinished work; the owner's IsNextDown counts
        /// queued rows by this.
        /// </summary>
        public bool isDowningAsset
        {
            get
            {
                return !multiDown.CheckDownIsOver();
            }
        }

        void FindChild()
        {
            if (alreadyFindChild)
            {
                return;
            }
            GameNameText = transform.Find("bg/GameName").GetComponent<Text>();
            SelectPanel = transform.Find("bg/SelectPanel");
            DownPanel = transform.Find("bg/DownPanel");
            SelectToggle = SelectPanel.Find("Toggle").GetComponent<Toggle>();
            SelectToggle.onValueChanged.AddListener(SaveSelect);

            DownButton = DownPanel.Find("DownButton").GetComponent<Button>();
            DownButton.onClick.AddListener(DownAsset);
            DownSlider = DownPanel.Find("DownSlider").GetComponent<Slider>();
             WatingDownTip= DownPanel.Find("Waiting");
             // The waiting tip is hidden by scale instead of deactivation, so DOScale tweens can
             // show and hide it later.
             WatingDownTip.localScale = Vector3.zero;
            alreadyFindChild = true;
        }

        public void SetGame(INameInfo game,GameManagerUI manager)
        {
            FindChild();
            this.Game =game;
            NameId = (int)this.Game.NameID;
            GameNameText.text = Game.GameName;
            this.manager = manager;
            CheckInfo();
        }

        void CheckInfo()
        {
            isSelect = HNSingleton<GameManager>.Instance.Avaiable(NameId);
            ShowInfo();
        }

        public bool LocalExit
        {
            get
            {
                return HNSingleton<GameListAdapter>.Instance.IsInstalledGame(NameId);
            }
        }

        void SetSelect(bool select)
        {
            // Listeners are removed while isOn is set so the programmatic change does not run
            // SaveSelect; this removes every runtime listener on the toggle, not only SaveSelect.
            SelectToggle.onValueChanged.RemoveAllListeners();
            SelectToggle.isOn = select;
            isSelect = select;
            SelectToggle.onValueChanged.AddListener(SaveSelect);
        }

        void ShowInfo()
        {
            if (isSelect)
            {
                SelectPanel.gameObject.SetActive(true);
                SetSelect(true);
            }
            else
            {
                SelectToggle.gameObject.SetActive(true);
                SetSelect(false);
            }

            // An installed game hides the whole download panel; otherwise the button is enabled
            // only while no download is running.
            if (LocalExit)
            {
                DownPanel.gameObject.SetActive(false);
            }
            else
            {
                DownPanel.gameObject.SetActive(true);
                if (isDowningAsset)
                {
                    DownSlider.gameObject.SetActive(true);
                    isDowning = true;
                    DownButton.interactable = false;
                    WatingDownTip.localScale = Vector3.zero;
                    StartCoroutine(CheckProcess());
                }
                else
                {
                    DownButton.interactable = true;
                    DownSlider.gameObject.SetActive(false);
                }
                DownButton.gameObject.SetActive(true);
            }
        }

        void SaveSelect(bool select)
        {
            // Selecting needs the game's icon bundle locally; without it a pop message appears and
            // the toggle is reverted silently through SetSelect.
            if (select)
            {
                string assetBundleName = AssetBundleStr.GetGameIconBundle((int)Game.NameID);
                if (!AssetsManager.AssetDown.Instance.LocalBundleIsExit(assetBundleName))
                {
                    PopMessageView.Instance.ShowPopMessage("请先下载游戏");
                    SetSelect(false);
                    return;
                }
            }
            // isSelect is updated before the check because CheckSelect reads every row's isSelect.
            // Setting isOn back re-enters SaveSelect with the old value, which restores isSelect.
            bool OldSelect =isSelect;
            isSelect = select;
            if (!manager.CheckSelect())
            {
               SelectToggle.isOn = OldSelect;
                return;
            }
        }

        public void DownAsset()
        {

            // When another row is already downloading, the row shows the waiting tip and queues
            // with no network prompt. Otherwise, off wifi the player must confirm in a MessageBox
            // before SureDown runs.
            if (manager.IsDowning)
            {
                WatingDownTip.DOScale(Vector3.one, 0.5f);
                SureDown();
            }
            else
            {
                if (!AssetsManager.AssetDown.isWifi())
                {
                    MessageBox.Show("当前是移动网络,确定要下载吗?",SureDown);
                }
                else
                {
                    SureDown();
                }
            }
               
        }

        void SureDown()
        {
             DownButton.interactable = false;
               DownSlider.gameObject.SetActive(true);
               DownSlider.value = 0;
                // Both flags true mark the row as queued; the owner's NextDown starts only rows in
                // this state.
                isWaiting = true;
                isDowning = true;
                // If no queued row is downloading, this can call StartDown on this row at once.
                manager.AddToDownList(this);
        }
        public void StartDown()
        {
            // isWaiting false with isDowning still true marks the row as actively downloading.
            isWaiting = false;
            WatingDownTip.DOScale(Vector3.zero, 0.5f);
            int nameId = (int)Game.NameID;
            multiDown.BeginDownGame(nameId);
            StartCoroutine(CheckProcess());
        }

        IEnumerator DownComplete()
        {
            // The owner is told first so the next queued row can start during the one-second
            // pause; ShowInfo then redraws, and an installed game hides the panel.
            manager.DownGameOver(this);

            DownSlider.value = 1;
            isDowning = false;
            isWaiting = true;
            yield return new WaitForSeconds(1);
            ShowInfo();
        }

        void OnError(string ErrorTip)
        {
            // Stops CheckProcess so DownComplete cannot also run and report DownGameOver a second
            // time.
            StopAllCoroutines();
            manager.DownGameOver(this);
            isDowning = false;
            isWaiting = true;
            ShowInfo();
            MessageBox.Show("资源下载失败!"+ErrorTip);
        }

        public bool isDowning
        { get; set; }

        public bool isWaiting
        { get; set; }

        IEnumerator CheckProcess()
        {
            float process = 0;
            // Each frame copies the downloader's progress straight into the slider until the
            // downloader reports completion.
            while (!multiDown.CheckDownIsOver())
            {

                process= multiDown.GetDownProcess();
                DownSlider.value = process;
                yield return new WaitForEndOfFrame();
            }
            DownSlider.value = 1;
            StartCoroutine(DownComplete());
        }
    }
}
