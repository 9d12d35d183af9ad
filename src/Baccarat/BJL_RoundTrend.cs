/*
 * Draws the round-history board from the server's LuziData array. It counts each result type into
 * three labels and places one dot per round in columns of six, filling top to bottom and then left
 * to right. Every game-state and result event carries the whole history, so each one triggers a
 * full redraw. Dots come from a name-keyed pool in _DotList; all of them are hidden before a
 * redraw and only the needed ones are reactivated. A static array set before Start is drawn once
 * when the board starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EventHandleModel;
using Tools;

namespace Baccarat
{
    public class BJL_RoundTrend : BJL_UIBehaviour
    {        
        #region private property

        private GameObject _DotsContainer;
        private GameObject dot_zhuang;
        private GameObject dot_xian;
        private GameObject dot_he;

        /// <summary>
        /// Width and height of one grid cell in the container's local units; dots are centred in
        /// cells of this size.
        /// </summary>
        public Vector2 size = new Vector2(26.1f, 26f);

        /// <summary>
        /// GameObject
        /// </summary>
        List<GameObject> _DotList = new List<GameObject>();

        #endregion


        #region BJL_UIBehaviour

        private void Awake()
        {
            GameObject rootUI = gameObject.transform.Find("DownUI").gameObject;
            RootUI = rootUI;

            // The labels stay blank until the first history arrives.
            win_count_1 = QueryUINodes("CurveData/win_count_1").GetComponent<Text>();
            win_count_2 = QueryUINodes("CurveData/win_count_2").GetComponent<Text>();
            win_count_3 = QueryUINodes("CurveData/win_count_3").GetComponent<Text>();
            win_count_1.text = string.Empty;
            win_count_2.text = string.Empty;
            win_count_3.text = string.Empty;

            // Dot templates are taken from the BJL_GamePlay component on the same object, so Awake
            // fails if that component is missing.
            BJL_GamePlay gamePlay = GetComponent<BJL_GamePlay>();
            dot_zhuang = gamePlay.dot_zhuang;
            dot_xian = gamePlay.dot_xian;
            dot_he = gamePlay.dot_he;

            InitializeNodes();
            AddListener();
        }
      

        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationBet, GameStationBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.GameResult, GameResultFun);
        }

        private void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBase, GameStationWaitNextFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationBet, GameStationBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationSendCard, GameStationSendCardFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameStationShowWin, GameStationShowWinFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(DataEventID.GameResult, GameResultFun);
        }
        #endregion

        #region EventHandle
        /// <summary>
        /// Each of the five handlers redraws from the complete array; the board keeps no per-round
        /// state beyond the dot pool.
        /// </summary>
        private void GameStationWaitNextFun(IEvent e)
        {
            GameStationBase_Event Event = e as GameStationBase_Event;
            ShowDots(Event.data.TLuziData);
        }
        private void GameStationBetFun(IEvent e)
        {
            GameStationBet_Event Event = e as GameStationBet_Event;
            ShowDots(Event.data.TLuziData);
        }
        private void GameStationSendCardFun(IEvent e)
        {
            GameStationSendCard_Event Event = e as GameStationSendCard_Event;
            ShowDots(Event.data.TLuziData);
        }
        private void GameStationShowWinFun(IEvent e)
        {
            GameStationShowWin_Event Event = e as GameStationShowWin_Event;
            ShowDots(Event.data.TLuziData);
        }
        private void GameResultFun(IEvent e)
        {
            GameResult_Event Event = e as GameResult_Event;
            ShowDots(Event.data.TLuziData);
        }
        #endregion

        #region BJL_UIBehaviour


        private void OnDestroy()
        {
            RemoveListener();
        }

        #endregion

        #region Unity methods

        private void Update()
        {
        }

        #endregion

        #region private methods 
        /// <summary>
        /// Public static history that other code can set; Start draws it only if it is non-null by
        /// then.
        /// </summary>
        public static LuziData[] _innerData = null;
        /// <summary>
        /// 初始化界面节点到数组 
        /// </summary>
        private void InitializeNodes()
        {
            BindProperty("Dots", out _DotsContainer);
        }
        private Text win_count_1, win_count_2, win_count_3;

        /// <summary>
        /// 坐标点统一放到一组再激活
        /// </summary>
        private void HideAllDots()
        {
            foreach (GameObject dots in _DotList)
            {
                dots.SetActive(false);
            }
        }

        /// <summary>
        /// 显示点
        /// </summary>
        /// <param name="data"></param>
        private void ShowDots(LuziData[] data)
        {                           
            // The "as" cast yields null when the container has no RectTransform; counts are still
            // written, but no dots are placed.
            RectTransform _rect_tran = (_DotsContainer.transform as RectTransform);
            int zhuangLen = 0, xianLen = 0, heLen = 0;
            // The counting loop runs over the whole array, including entries after a 255 marker.
            for (var i = 0; i < data.Length; i++)
            {
                // 0 counts as a zhuang win, 1 as a xian win and 2 as a tie; the 255 end marker as none.
                if (data[i].byWinResult==0)
                    zhuangLen++;
                else if(data[i].byWinResult == 1)
                     xianLen++;
                else if (data[i].byWinResult == 2)
                    heLen++;
            }
            win_count_1.text = zhuangLen.ToString();
            win_count_2.text = xianLen.ToString();
            win_count_3.text =heLen.ToString();

            if (_rect_tran)
            {
                float height = _rect_tran.rect.height;
                Vector2 pos = new Vector2(size.x / 2, height - size.y / 2);
                // Column counter starting at 0; it is raised at every sixth index, so the first
                // column is 1.
                int guiezi_x = 0;


                int len = data.Length;
                // getOneDot reuses only inactive dots, so hiding the whole pool first lets a
                // redraw reuse every dot.
                HideAllDots();
                for (int index = 0; index < len; index++)
                {
                    // Example with the default size and container height H: index 7 falls in
                    // column 2, row 1, giving x = 13.05 + 26.1 = 39.15 and y = H − 26 − 13 = H −
                    // 39.
                    if (index % 6==0)
                    {
                        guiezi_x ++;
                    }
                    int type = data[index].byWinResult;
                    // A result of 255 marks the end of the history, so no later entry is drawn.
                    if (type == 255)
                        break;
                    GameObject dot = getOneDot(data[index].byWinResult);
                    // A result other than 0, 1, 2 or 255 has no template, so drawing stops there
                    // and later rounds stay hidden.
                    if (dot == null)
                        return;
                    dot.SetActive(true);
                    dot.transform.SetParent(_DotsContainer.gameObject.transform);
                    // The dot's size comes from its sprite, not from the cell size; only the
                    // position uses the grid.
                    dot.GetComponent<Image>().SetNativeSize();
                    pos.x = size.x / 2 + (guiezi_x-1) * size.x;
                    pos.y = height - (index % 6) * size.y - size.y / 2;
                    dot.transform.localPosition = new Vector3(pos.x, pos.y);
                    dot.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// 取一个标记
        /// </summary>
        /// <returns></returns>
        private GameObject getOneDot(int type)
        {
            // The name "dot_0", "dot_1" or "dot_2" is the pool key: an inactive dot with a
            // matching name is reused, otherwise the template is cloned, named, deactivated and
            // added to the pool.
            string s = string.Format("dot_{0}", type);
            foreach (GameObject dots in _DotList)
            {
                if (!dots.activeSelf && dots.name.Equals(s))
                {
                    return dots;
                }
            }
            GameObject dot = type == 0 ? dot_zhuang : type == 1 ? dot_xian : type == 2 ? dot_he : null;
            if (dot)
            {
                GameObject go = GameObject.Instantiate(dot);
                go.name = s;
                go.SetActive(false);
                _DotList.Add(go);
                return go;
            }
            return null;
        }
        #endregion

        #region Event control

        private void Start()
        {
            // Start follows Awake, so the labels and templates exist before this first draw.
            if (_innerData != null)
            {
                ShowDots(_innerData);
            }
        }

        #endregion
    }
}
