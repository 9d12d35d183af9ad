/*
 * Keeps a list of up to 20 reward records, each shown as a copy of a hidden template row. Each
 * AddRewardRecord event is unpacked and passed to AddOneRecord. That method either clones the
 * template or, once the cap is reached, reuses an existing row, then fills the row and moves it to
 * the top of the layout. Update checks the list every frame and shows the empty-list text only
 * while no row exists. The return button hides the page and raises SHOW_BLACK_BG(0), the
 * counterpart of the SHOW_BLACK_BG(1) sent when pages are opened; listeners added in Awake are
 * removed in OnDestroy.
 */
using EventHandleModel;
using System.Collections.Generic;
using System.Linq;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;

/// jackpot页面管理脚本
namespace RFB
{
    public class JackpotController : MonoBehaviour
    {
        public GameObject page;

        /// 条目
        public JackpotShow demo;

        /// 返回按钮
        public Button returnBtn;

        /// 暂无数据
        public Text noMsgShow;

        /// 最大个数
        private int MaxCount = 20;

        /// 记录保存
        List<JackpotShow> jackpotList = new List<JackpotShow>();

        private void Awake()
        {
            //set demo hide
            if (demo != null)
            {
                // The template stays hidden; only its clones ever show record data.
                demo.HideSelf();
            }
            AddListener();
        }

        private void OnDestroy()
        {
            RemoveListener();
            jackpotList.Clear();
            jackpotList = null;
        }

        private void AddListener()
        {
            if (returnBtn != null)
            {
                returnBtn.onClick.AddListener(CloseThisPage);
            }

            //绑定添加游戏记录事件
            EventCenter.Instance.AddEventListener(GameEvent.AddRewardRecord, AddRecord);
        }

        /// <summary>
        /// 是否显示 暂无数据
        /// </summary>
        private void ShowNoMsgShow(bool show)
        {
            if (noMsgShow != null && noMsgShow.gameObject.activeSelf != show)
            {
                noMsgShow.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// 添加游戏记录
        /// </summary>
        private void AddRecord(IEvent evt)
        {
            ADD_REWARD_RECORD addRewardEvt = evt as ADD_REWARD_RECORD;
            AddOneRecord(addRewardEvt.data);
        }

        /// <summary>
        /// remove listeners
        /// </summary>
        private void RemoveListener()
        {
            // Guard so teardown does not call into a missing EventCenter instance.
            if (EventCenter.Instance != null)
            {
                EventCenter.Instance.RemoveEventListener(GameEvent.AddRewardRecord, AddRecord);
            }
        }

        /// <summary>
        /// add player info
        /// </summary>
        public void AddOneRecord(LotteryData data)
        {
            JackpotShow info;
            //如果超过了20位，需获取列表里最后一位
            if (jackpotList.Count >= MaxCount)
            {
                // With the list full, the entry at the end of the list is taken out and reinserted
                // at index 0, then rewritten. For example, with 20 entries the count stays 20 and
                // no new clone is made.
                info = jackpotList[jackpotList.Count - 1];
                jackpotList.Remove(info);
                jackpotList.Insert(0, info);
            }
            //如果没超过20位，则重新生成一个
            else
            {
                // Below the cap, GetJackpotShow clones the template and appends the clone to
                // jackpotList itself, so the list grows by one here.
                info = GetJackpotShow();
            }

            if (info != null)
            {
                info.SetLottery(data);
                info.gameObject.SetActive(true);
                // Making the filled row the first child of the shared parent puts it at the top of
                // the displayed list.
                info.transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// get Jackpot Show
        /// </summary>
        private JackpotShow GetJackpotShow()
        {
            if (demo == null)
            {
                return null;
            }

            GameObject go = Instantiate(demo.gameObject);
            // The clone is parented beside the template so it joins the same layout, and its scale
            // is reset to one after reparenting.
            go.transform.SetParent(demo.transform.parent);
            go.transform.localScale = Vector3.one;
            JackpotShow info = go.GetComponent<JackpotShow>();
            if (info != null)
            {
                jackpotList.Add(info);
            }
            return info;
        }

        /// <summary>
        /// hide all info
        /// </summary>
        private void HideAll()
        {
            if (demo != null)
            {
                demo.HideSelf();
            }

            if (jackpotList != null && jackpotList.Count > 0)
            {
                foreach (JackpotShow p in jackpotList)
                {
                    p.HideSelf();
                }
            }
        }

        /// <summary>
        /// close this page
        /// </summary>
        private void CloseThisPage()
        {
            if (page != null)
            {
                page.SetActive(false);
                EventCenter.Instance.TriggerEvent(new SHOW_BLACK_BG(0));
            }
        }

        void Update()
        {
            // Runs every frame; the activeSelf checks keep SetActive from being called when the
            // text is already in the wanted state.
            if (jackpotList.Count < 1 && noMsgShow != null && !noMsgShow.gameObject.activeSelf)
            {
                //show no msg
                ShowNoMsgShow(true);
            }
            else if (jackpotList.Count > 0 && noMsgShow != null && noMsgShow.gameObject.activeSelf)
            {
                //hide no msg
                ShowNoMsgShow(false);
            }
        }
    }
}
