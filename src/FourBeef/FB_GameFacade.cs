/*
 * Caches references to the table's view components once, in Awake, and forwards game-level
 * requests to them, so game code calls one object instead of locating each view itself.
 * GetTheInstance gives the shared finder this object's transform and then resolves the card,
 * result, history, rules, settle and button views, plus four per-seat user views, by path. Every
 * forwarding method uses those cached fields, so calls made before Awake has run reach null
 * references. Per-seat methods index the user view list by a client seat number from 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FourBeef
{
    public class FB_GameFacade : FBTools_SingletonMono<FB_GameFacade>
    {


        FB_CardView CardViewInstance;
        FB_CardResultView CardResultViewInstance;

        FB_GoldEffect GoldEffectInstance;

        FB_HistoryView HistoryViewInstance;

        FB_RulesView RulesViewInstance;

        FB_SettlUIView SettleUIViewInstance;

        FB_ButtonsFunc ButtonsFuncInstance;

        /// <summary>
        /// Filled in seat order by GetTheInstance, so list index i holds the view found at
        /// "BottomUI/UserInfo/User" + i and equals the client seat number.
        /// </summary>
        List<FB_UserDataView> UserDataViewInstance = new List<FB_UserDataView>();

        private void Awake()
        {
            // The lookup runs in Awake, so the cached views exist before later lifecycle calls or
            // outside callers use the facade.
            GetTheInstance();
        }

        /// <summary>
        /// 获取各类实例对象，使之返回正确的对象
        /// </summary>
        private void GetTheInstance()
        {
            FBTools_FindGameObject findGoInstance = FBTools_FindGameObject.GetInstance;
            // Must come before the FindComponet calls below, which all go through this same finder
            // instance.
            findGoInstance.SetRootUI(transform);

            CardViewInstance = findGoInstance.FindComponet<FB_CardView>("BottomUI");
            CardResultViewInstance = findGoInstance.FindComponet<FB_CardResultView>("TopUI");
            // The gold effect is taken from this facade's own GameObject rather than found by a
            // path.
            GoldEffectInstance = transform.GetComponent<FB_GoldEffect>();
            // The history, rules and settle views share the path "TopUI/PopUpWindow" and are told
            // apart only by component type.
            HistoryViewInstance = findGoInstance.FindComponet<FB_HistoryView>("TopUI/PopUpWindow");
            RulesViewInstance = findGoInstance.FindComponet<FB_RulesView>("TopUI/PopUpWindow");
            SettleUIViewInstance = findGoInstance.FindComponet<FB_SettlUIView>("TopUI/PopUpWindow");
            ButtonsFuncInstance = findGoInstance.FindComponet<FB_ButtonsFunc>("BottomUI");

            // Runs for i = 0, 1, 2 and 3, giving four seats. For example, i = 2 builds
            // "BottomUI/UserInfo/User2" and stores that view at index 2.
            for (int i = 0; i <= 3; ++i)
            {
                string path = "BottomUI/UserInfo/User" + i;
                UserDataViewInstance.Add(findGoInstance.FindComponet<FB_UserDataView>(path));
            }

        }

        /// <summary>
        /// 显示卡牌
        /// </summary>
        public void ShowCard()
        {
            CardViewInstance.CardComplete();
        }

        /// <summary>
        /// 显示牛牛
        /// </summary>
        /// <param name="NiuCardIndex">牛牛牌型</param>
        /// <param name="showAll">是否展示所有卡牌（与牛牛牌型无关）</param>
        public void ShowCardsNiu(int[] Niu,int[] NiuCardIndex,bool showAll)
        {
            // All three arguments are forwarded unchanged, so how the Niu arrays and showAll are
            // read is up to the card view.
            CardViewInstance.ShowCardsNiu(Niu, NiuCardIndex,showAll);
        }


        /// <summary>
        /// 发牌卡牌的总控函数
        /// </summary>
        public void SendCard(bool[] playerPrepare)
        {
            CardViewInstance.SendCards(playerPrepare);
        }

        /// <summary>
        /// 展示所有玩家手牌
        /// </summary>
        /// <param name="Niu">牌型</param>
        /// <param name="NiuCardIndex">牛牛里组合牌值</param>
        public void OpenAllCards(byte[] cardData, int[] Niu, int[] NiuCardIndex)
        {
            CardViewInstance.OpenAllCard(cardData, Niu, NiuCardIndex);
        }

        /// <summary>
        /// 销毁对局牌
        /// </summary>
        public void DestoryCard()
        {
            CardViewInstance.DestoryCard();
        }

        /// <summary>
        /// 是否展示，已结算得图片
        /// </summary>
        /// <param name="clientNo">客户端得视角</param>
        /// <param name="IsShow">是否展示</param>
        public void ShowCompleteImage(int clientNo, bool IsShow)
        {
            CardResultViewInstance.IsShowCompleteImage(clientNo, IsShow);
        }

        /// <summary>
        /// 展示牛牛
        /// </summary>
        public void ShowNiuImage(int[] Niu)
        {
            CardResultViewInstance.ShowNiuNum(Niu);
        }

        /// <summary>
        /// 玩家赢得钱数展示
        /// </summary>
        public void ShowGameResult(long winMoney, bool isShow)
        {
            CardResultViewInstance.ShowGameResult(winMoney, isShow);
        }

        /// <summary>
        /// 客户端金币展示
        /// </summary>
        public void ShowMoneyChange(long[] moneydata = null)
        {
            // moneydata defaults to null and is passed on as given, so what a null array means is
            // decided by IsShowMoneyChange.
            CardResultViewInstance.IsShowMoneyChange(moneydata);
        }

        /// <summary>
        /// 隐藏牛牛
        /// </summary>
        public void HideNiuImage()
        {
            CardResultViewInstance.HideNiu();
        }



        /// <summary>
        /// 金币特效的总控函数（计算金币的数量和移动方向）
        /// </summary>
        /// <param name="ZhuangServerNo">当前轮庄家的服务端序列</param>
        public void playGoldEffect(int ZhuangServerNo)
        {
            GoldEffectInstance.CalculateAndPlayGoldEffect(ZhuangServerNo);
        }

        /// <summary>
        /// 为历史列表传入数据
        /// </summary>
        public void SetHistoryPanelData(List<FB_HistoryItem> data)
        {
            HistoryViewInstance.SetHistoryRecord(data);
        }

        /// <summary>
        /// 是否显示历史回忆面板
        /// </summary>
        public void IsShowHistoryPanel(bool IsShow)
        {
            HistoryViewInstance.IsShowHistoryPanel(IsShow);
        }

        /// <summary>
        /// 展示规则面板
        /// </summary>
        public void IsShowRulesPanel(bool IsShow)
        {
            RulesViewInstance.IsShowRulesPanel(IsShow);
        }

        /// <summary>
        /// 展示规则数据
        /// </summary>
        public void SetRulesData(int[] NiuRate)
        {
            RulesViewInstance.SetRulesData(NiuRate);
        }
        /// <summary>
        /// 获取规则面板是否active
        /// </summary>
        public bool IsRulesActive()
        {
            // Checks the child named "RulesPanel" under the rules view, not the view's own object,
            // and uses activeSelf, so an inactive parent does not change the result. If no child
            // has that name, Find returns null and the call throws.
            return RulesViewInstance.transform.Find("RulesPanel").gameObject.activeSelf;
        }

        public void ShowSettleUI()
        {
            SettleUIViewInstance.ShowSettleUI();
        }

        public void HideSettleUI()
        {
            SettleUIViewInstance.HideSettleUI();
        }

        public void SetHeadIcon(string name, int clientNo)
        {
            // clientNo indexes the four-entry seat list directly. A value outside 0 to 3 throws
            // ArgumentOutOfRangeException, and the same holds for the other per-seat methods
            // below.
            UserDataViewInstance[clientNo].SetHeadIcon(name);
        }

        public void SetUserName(string name,int clientNo)
        {
            UserDataViewInstance[clientNo].SetUserName(name);
        }

        public void SetUserMoney(long money,int clientNo)
        {
            UserDataViewInstance[clientNo].SetGoldNum(money);
        }

        public void IsShowPrepareText(bool isShow,int clientNo)
        {
            UserDataViewInstance[clientNo].IsShowPrepareText(isShow);
        }

        public void IsShowZhuangIcon(bool isShow, int clientNo)
        {
            UserDataViewInstance[clientNo].IsShowZhuangIcon(isShow);
        }

        public void ShowAllCountTimeImg()
        {
            // The fixed count of 4 matches the four seat views built in GetTheInstance. Every seat
            // shows the same CountTime value, read from the data proxy each time this method is
            // called.
            for (int i = 0; i < 4; ++i)
            {
                UserDataViewInstance[i].ShowCountTime(FB_GameDataProxy.GetInstance.CountTime);
            }
        }

        public void CloseCountTime(int clientNo)
        {
            UserDataViewInstance[clientNo].CloseCountTime();
        }

        public void isShowUserInfo(int clientNo,bool isshow)
        {
            UserDataViewInstance[clientNo].IsShowUserInfo(isshow);
        }

        public void IshShowPrepareBtn(bool isShow)
        {
            ButtonsFuncInstance.IsShowPrepareButton(isShow);
        }

        public void IsShowZhuangsBtn(bool isShow)
        {
            ButtonsFuncInstance.IsShowTwoZhuangBtn(isShow);
        }

        public void IsShowCardAndTipsBtn(bool isShow)
        {
            ButtonsFuncInstance.IsShowCardAndTipBtn(isShow);
        }

        /// <summary>
        /// Returns the table to a pre-round state: it hides the three button groups, the settle UI,
        /// the Niu images and the win amount, destroys the dealt cards, and then clears the prepare
        /// text, banker icon and completed image for all four seats. It leaves names, head icons,
        /// money and countdowns unchanged.
        /// </summary>
        public void ReloadInit()
        {
            IshShowPrepareBtn(false);
            IsShowCardAndTipsBtn(false);
            IsShowZhuangsBtn(false);
            HideSettleUI();
            HideNiuImage();
            ShowGameResult(0,false);
            DestoryCard();
            for (int i = 0; i < 4; ++i)
            {
                IsShowPrepareText(false, i);
                IsShowZhuangIcon(false, i);
                ShowCompleteImage(i,false);
            }
        }


        public void PlayBG()
        {
            // The background clip is fetched from the resource cache by the name "beijing" with
            // index 0 and passed to the audio manager.
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.PlayBackground(Tools.HNSingleton<ResourceCacheManager>.Instance.GetAudio("beijing", 0));
        }
    }
} 
