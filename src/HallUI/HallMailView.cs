/*
 * Shows the mail popup. It opens with a scale-in animation, fetches the mail list from the server
 * at most once per 300 seconds, and builds one row per MailInitEvent received. Rows are MailItem
 * components under the template's parent, reused by index and kept in the mails list, which
 * survives closing and is rebuilt only on a fresh fetch. OnEnable subscribes to MailInitEvent and
 * OnDisable unsubscribes, so rows are added only while the popup is open. A three-second coroutine
 * decides whether the empty panel appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;
using EventHandleModel;
using HallEvent;

using ClientPlat;

namespace HallUI
{
    public class HallMailView : MonoBehaviour
    {
        public static HallMailView Instance;

        private Image imageBlur;
        private Button ReturnButton;
        public ScrollRect Scroll;
        private GameObject MailTemplate;

        /// <summary>
        /// Rows in arrival order; each row's index equals its child index under the grid, which
        /// CreatMailItem and the cached branch of OnEnable rely on.
        /// </summary>
        public List<MailItem> mails;
        private bool hasRecieve;

        Sprite blurBK;
        public Sprite BlurBK
        {
            set
            {
                blurBK = value;
                imageBlur.sprite = blurBK;
            }
            get
            {
                return blurBK;
            }
        }


        private RectTransform MailEmptyPanel;
        private RectTransform MailListPanel;

        void Awake()
        {
            Instance = this;
            imageBlur = transform.Find("Bkitems/Bk").GetComponent<Image>();
            ReturnButton = transform.Find("Panel/ReturnButton").GetComponent<Button>();
            imageBlur.GetComponent<Button>().onClick.AddListener(Close);
            ReturnButton.onClick.AddListener(Close);

            MailEmptyPanel = transform.Find("Panel/Mail_Empty") as RectTransform;
            MailListPanel = transform.Find("Panel/Mail_List") as RectTransform;
            Scroll = MailListPanel.Find("Scroll View").GetComponent<ScrollRect>();
            MailTemplate = Scroll.content.Find("Grid/MailItem").gameObject;
        }

        void OnEnable()
        {
            EventBind();
            OnEnableAnime();
            hasRecieve = false;
            // lastTimeOpenMail holds the Time.realtimeSinceStartup of the last fetch, so reopening
            // within 300 seconds of it reuses the rows already built instead of asking the server
            // again.
            if (GloblePropWindow.Instance.lastTimeOpenMail + 300 < Time.realtimeSinceStartup)
            {
                TextTipView.Instance.ShowTip("正在连接服务器", 10);
                GloblePropWindow.Instance.lastTimeOpenMail = Time.realtimeSinceStartup;
                // Starting a new list makes CreatMailItem fill rows from child 0 again,
                // overwriting the old rows in place.
                mails = new List<MailItem>();
                HNSingleton<MailSocket>.Instance.RequestMailList();
                StartCoroutine(TimeOut());
            }
            else if (mails.Count != 0)
            {
                MailEmptyPanel.gameObject.SetActive(false);
                MailListPanel.gameObject.SetActive(true);
                // OnEnableAnime has just hidden every row, so the first mails.Count children are
                // shown again and any rows beyond that stay hidden.
                for (int i = 0; i < mails.Count; i++)
                {
                    MailTemplate.transform.parent.GetChild(i).gameObject.SetActive(true);
                }
            }
            else
            {
                MailEmptyPanel.gameObject.SetActive(true);
                MailListPanel.gameObject.SetActive(false);
            }
        }

        void OnDisable()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_MailInit_Event, OnRecieveMail);
            }
        }

        void EventBind()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_MailInit_Event, OnRecieveMail);
        }

        void OnEnableAnime()
        {
            MailEmptyPanel.gameObject.SetActive(false);
            MailListPanel.gameObject.SetActive(false);
            for (int i = 0; i < MailTemplate.transform.parent.childCount; i++)
            {
                MailTemplate.transform.parent.GetChild(i).gameObject.SetActive(false);
            }
            gameObject.transform.Find("Panel").localScale = Vector3.zero;
            Selectable[] selects = GetComponentsInChildren<Selectable>();
            foreach (var select in selects)
            {
                select.interactable = false;
            }
            // Controls stay non-interactive during the 0.5 s scale-in and are re-enabled when it
            // completes, re-queried so the children active at that moment are covered.
            gameObject.transform.Find("Panel").DOScale(Vector3.one, 0.5f).OnComplete(() =>
            {
                selects = GetComponentsInChildren<Selectable>();
                foreach (var select in selects)
                {
                    select.interactable = true;
                }
            });
        }

        void Start()
        {

        }

        IEnumerator TimeOut()
        {
            float time = 0;
            // Ends early once the first mail has arrived, otherwise after 3 seconds of frame time;
            // the empty panel is shown only if no mail has switched the list panel on.
            while (time < 3 && !hasRecieve)
            {
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            TextTipView.Instance.Hide();
            if (!MailListPanel.gameObject.activeSelf)
            {
                MailEmptyPanel.gameObject.SetActive(true);
                MailListPanel.gameObject.SetActive(false);
            }
        }

        void Update()
        {

        }

        void OnRecieveMail(IEvent evt)
        {
            if (!MailListPanel.gameObject.activeSelf)
            {
                MailListPanel.gameObject.SetActive(true);
                MailEmptyPanel.gameObject.SetActive(false);
            }
            hasRecieve = true;
            MailInitEvent e = evt as MailInitEvent;
            CreatMailItem(e.mail);
        }

        private void CreatMailItem(MSG_SC_MailEntity mailEntity)
        {
            GameObject item;
            // The template is itself the first child, so the first mail fills the template object.
            // Later mails reuse the existing child at index mails.Count, and the template is
            // cloned only when the grid has no spare child.
            if (MailTemplate.transform.parent.childCount > mails.Count)
            {
                item = MailTemplate.transform.parent.GetChild(mails.Count).gameObject;
            }
            else
            {
                item = GameObject.Instantiate(MailTemplate.gameObject);
                item.transform.SetParent(MailTemplate.transform.parent);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.SetActive(true);
            }
            var script = item.GetComponent<MailItem>();
            if (script == null)
            {
                script = item.AddComponent<MailItem>();
            }
            script.InitData(mailEntity);
            mails.Add(script);
            // For a reused hidden row, this activation runs MailItem.OnEnable, which draws the
            // data InitData just set.
            item.gameObject.SetActive(true);
            ResetView();
        }

        private void ResetView()
        {
            if (mails == null) { return; }
            // Content height is 172 per row, so 5 mails give 860; the width is fixed at 1380.
            Scroll.content.sizeDelta = new Vector2(1380, mails.Count * 172);
        }

        void Close()
        {
            // Deactivation waits for the 0.5 s scale-out; the resulting OnDisable removes the mail
            // listener.
            gameObject.transform.Find("Panel").DOScale(Vector3.zero, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
