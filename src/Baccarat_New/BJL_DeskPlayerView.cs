/*
 * Renders the eight seated players on the table: icon, VIP badge, money and a floating win/loss
 * label. Awake binds the seat widgets, subscribes to the desk-user change event, and hides every
 * seat when the player list is empty. Each change event then redraws all seats from
 * BJL_Gameconfig.DeskPlayer. Money texts are updated separately after bets, after settlement or
 * from current totals, and the floating change label rises and fades through a DOTween sequence.
 * The listener added in Awake is removed in OnDestroy.
 */
using Tools;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EventHandleModel;
using RoomInterface;
using DG.Tweening;

namespace Baccarat_New
{
    //桌子上的玩家视图
    public class BJL_DeskPlayerView : RichBehaver
    {

        //8个在桌面的玩家Icon
        List<Image> playerIcon = new List<Image>();
        //在桌面的VIP
        List<Image> playerVip = new List<Image>();
        //在桌面的MONEY
        List<Text> playerMoney = new List<Text>();
        //Money改变
        List<Text> moneyChange = new List<Text>();

        void Awake()
        {

            BindObjects();
            BindEvents();
            HideUnInfoPlayer();
        }
        void HideUnInfoPlayer()
        {
            // With no players yet, every seat's user node (the VIP badge's parent) is hidden.
            if (BJL_Gameconfig.Instance.PlayerList.Count <= 0)
            {
                foreach (var item in playerVip)
                {
                    item.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        #region 绑定物体
        public void BindObjects()
        {
            for (int i = 0; i < 8; i++)
            {
                // Seats 0–3 live under leftPlayer/0–3 and seats 4–7 under rightPlayer/0–3; for
                // example, seat 5 maps to rightPlayer/1/user.
                string path = (i <= 3 ? "leftPlayer/" + i.ToString() + "/user" : "rightPlayer/" + (i - 4).ToString() + "/user");
                playerIcon.Add(SearchChild<Image>(transform, string.Format("{0}/mask/icon", path)));
                playerVip.Add(SearchChild<Image>(transform, string.Format("{0}/vip", path)));
                playerMoney.Add(SearchChild<Text>(transform, string.Format("{0}/money", path)));
                moneyChange.Add(SearchChild<Text>(transform, string.Format("{0}/changeMoney", path)));
            }
        }
        #endregion

        #region 绑定事件
        void BindEvents()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(BJL_EventID.DeskUserChange, RefreshDeskPlayer);
        }
        void OnDestroy()
        {
            // The event center singleton may already be gone at shutdown, so removal is attempted
            // only while it exists.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(BJL_EventID.DeskUserChange, RefreshDeskPlayer);
            }
        }
        void RefreshDeskPlayer(IEvent evt)
        {
            SetAllUserInfo();
        }
        #endregion

        #region 设定座位玩家数据
        public void SetAllUserInfo()
        {
            RoomPlayer[] tempData = BJL_Gameconfig.Instance.DeskPlayer;

            // Needs at least eight entries because seat index i addresses the eight bound widgets;
            // a shorter array is logged and nothing is redrawn.
            if (tempData.Length < 8)
            {
                Debug.LogError("桌子上玩家数据长度小于8！");
                return;
            }

            for (int i = 0; i < tempData.Length; i++)
            {
                if (tempData[i] != null)
                {
                    SetSingleUserInfo(tempData[i], i);
                }
                else
                {
                    // An empty seat hides its user node rather than clearing the fields.
                    playerVip[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置单个玩家信息
        /// </summary>
        /// <param name="roomPlayer"></param>
        /// <param name="i"></param>
        void SetSingleUserInfo(RoomPlayer roomPlayer, int i)
        {
            if (playerIcon[i] != null && playerVip[i] != null && playerMoney != null)
            {
                // The avatar sprite is loaded by the player's LogoID from the Sprites/Logo folder.
                playerIcon[i].sprite = Content.Utils.GetResourceByPath<Sprite>(string.Format("Sprites/Logo/Logo{0}", roomPlayer.LogoID));

                // Badge visibility comes from the local user's permission, so it is the same for
                // every seat.
                playerVip[i].gameObject.SetActive(GameController.Instance.UserContent.RequestPremission(UserInterface.VipPermission.kSpecialShowName));
                playerMoney[i].text = UtilsTool.GetMoneyStringByLongPic(roomPlayer.Money, false);
                playerMoney[i].font = ResourceCacheManager.Instance.GetFont("SmallGoldFont", (int)E_PreloadType.DYNAMIC);
                playerVip[i].transform.parent.gameObject.SetActive(true);
            }
            else
            {
                if (playerIcon[i] == null)
                {
                    Debug.LogError(string.Format("排序为{0}的头像为空", i));
                }
                if (playerVip[i] == null)
                {
                    Debug.LogError(string.Format("排序为{0}的VIP为空", i));
                }
                if (playerMoney[i] == null)
                {
                    Debug.LogError(string.Format("排序为{0}的Money为空", i));
                }
            }
        }
        #endregion

        #region 逻辑处理
        /// <summary>
        /// 设置所有玩家变化的钱
        /// 如果玩家显示，则设置，否则不设置
        /// </summary>
        IEnumerator SetAllUserChangeMoney(float delayTime, long[] data)
        {
            // Waits delayTime seconds before any label appears; ShowUserMoneyChangeCG passes 0.
            yield return new WaitForSeconds(delayTime);

            if (data.Length < 8)
            {
                yield return null;
            }
            for (int i = 0; i < data.Length; i++)
            {
                // Seats with no change are skipped and keep their label as it was.
                if (data[i] == 0)
                {
                    continue;
                }
                string money = string.Empty;
                if (data[i] > 0 && moneyChange[i] != null)
                {
                    money = UtilsTool.GetMoneyStringByLongPic(data[i], true);
                    moneyChange[i].font = ResourceCacheManager.Instance.GetFont("MidGoldFont", (int)E_PreloadType.DYNAMIC);
                }
                else if (moneyChange[i] != null && data[i] < 0)
                {
                    money = UtilsTool.GetMoneyStringByLongPic(data[i], true);
                    moneyChange[i].font = ResourceCacheManager.Instance.GetFont("MidSliverFont", (int)E_PreloadType.DYNAMIC);
                }
                moneyChange[i].text = money;

                // Alpha is reset to 1 because the previous run's fade leaves the label invisible.
                moneyChange[i].color = new Color(1, 1, 1, 1);
                moneyChange[i].gameObject.SetActive(true);
                moneyChange[i].transform.parent.gameObject.SetActive(true);

                // The label rises to local y 70 over 0.8 s while fading to transparent, then snaps
                // to local y -70 instantly.
                Sequence sqr = DOTween.Sequence();
                sqr.Append(moneyChange[i].transform.DOLocalMoveY(70, 0.8f));
                sqr.Join(moneyChange[i].DOFade(0, 0.8f));
                sqr.Append(moneyChange[i].transform.DOLocalMoveY(-70, 0f));
            }
        }

        public void ShowUserMoneyChangeCG()
        {
            // Uses the per-seat change amounts from BJL_Gameconfig with no delay.
            StartCoroutine(SetAllUserChangeMoney(0, BJL_Gameconfig.Instance.DeskPlayerChangeMoney));
        }

        public void RefreshMoneyChange(int index)
        {
            // Out-of-range indices are ignored; the value shown is the seat's money after the bet.
            if (playerMoney.Count > index)
            {
                playerMoney[index].text = UtilsTool.GetMoneyStringByLongPic(BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[index], false);
            }
        }

        /// <summary>
        /// 刷新玩家金额
        /// </summary>
        public void UpdateUserMoney()
        {
            for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayerCurrentMoney.Length; i++)
            {
                // Only occupied seats are rewritten; empty seats keep whatever text they had.
                if (BJL_Gameconfig.Instance.DeskPlayer[i] != null)
                {
                    playerMoney[i].text = UtilsTool.GetMoneyStringByLongPic(BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i], false);
                }
            }
        }
        #endregion
    }
}
