/*
 * Shows the leaderboard page with two tabs, wealth and profit, and the player's own placing at the
 * bottom. A tab click slides a highlight with DOTween, then redraws that tab from RankContent's
 * cached list, or requests the list if the cache is empty. Lists arrive through EventCenter
 * events, which are subscribed in Awake and removed in OnDestroy. Rows are RankItem objects under
 * Content: child 0 is the row template and row j lives in child j+1, created on demand and reused
 * afterwards. The back button resets the tab and empties both cached lists.
 */
using Common;
using System;
using Tools;
using UnityEngine;
using UserInterface;
using CellInteraction;
using DG.Tweening;
using UnityEngine.UI;
using EventHandleModel;

	/// <summary>
	/// 排行榜视图类
	/// </summary>
	namespace HallInterface {

		public class RankView : UIPageBase {

				//关闭按钮
				private Button								 Return;
				//财富 图片
				private Image							     ImageWealth;
				//盈利图片
				private Image 								 ImageProfit;
				//财富按钮
				private Button								 ButtonWealth;
				//盈利按钮
				private Button								 ButtonProfit;
				//选项切换按钮
				private Transform							 ButtonHandle;
				//列表Content
				private Transform							 Content;
				//列表单项Prefab
				private GameObject							 Item;
				//个人信息
				public UserInfoOtherData			         userData;	
				//财富选项 sprite组
				public Sprite [ ] wealthSprite;
				//盈利选项 sprite组
				public Sprite [ ] profitSprite;
				private Text TextBottom;
				//List类型
				enum RankListType
				{
					//财富
					WEALTH,
					//盈利
					PROFIT
				}
				/// <summary>
				/// Starts as WEALTH in Init. It decides which list a tab click redraws and which
				/// wording BottomTextShow uses.
				/// </summary>
				private RankListType rankListType;//选项类型枚举
				//财富内容类
				private RankContent _Content;
				/// <summary>
				/// 构造函数
				/// </summary>
				public RankView()
				{
				}
			
				protected override void Init()
				{		
					base.Init();
					type = UIType.Fixed;
					uiCollider = UICollider.Fuzzy;
					mode = UIMode.HideOther;
					rankListType = RankListType.WEALTH;
					// Taken from the GameController singleton, so the view reads the same Wealth
					// and Profit lists that RankContent fills.
					_Content = GameController.Instance.GetContent<RankContent>();
				}

				protected override void Awake()
				{
					base.Awake();
					AddLsitener();
				}
				/// <summary>
				/// 绑定游戏物体，会在脚本初始化之后，自动调用
				/// </summary>
				protected override void GameObjectBind()
				{
					base.GameObjectBind();
					Return = this.Bind<Button> ("ButtonBack");
					ImageWealth = this.Bind<Image>("TopPanel/Title/TextWealth/Image");
					ImageProfit = this.Bind<Image>("TopPanel/Title/TextProfit/Image");
					ButtonProfit = ImageProfit.transform.parent.GetComponent<Button>();
					ButtonWealth = ImageWealth.transform.parent.GetComponent<Button>();
					ButtonHandle = this.Bind<Transform>("TopPanel/Title/ButtonHandle");
					this.Content = this.Bind<Transform>("MiddlePanel/RankWealthList/Mask/Content");
					// The template row is itself a child of Content, which is why row j maps to
					// child j+1 in the drawing loops.
					Item = this.Bind<Transform>(this.Content.Find("RankItem")).gameObject;
					TextBottom = this.Bind<Text>(transform.Find("TextBottom"));
				}
				/// <summary>
				/// 绑定按钮事件监听，同上
				/// </summary>
				protected override void EventBind()
				{
					base.EventBind();
					ButtonWealth.onClick.AddListener (ButtonWealthOnClick);
					ButtonProfit.onClick.AddListener (ButtonProfitOnClick);
					// The back button runs ActiveBindEvent, which resets tab state before the base
					// class handles leaving the page.
					Return.onClick.AddListener(ActiveBindEvent);
				}
				/// <summary>
				/// 移除按钮监听，与上相同
				/// </summary>
				protected override void EventRemove()
				{
					base.EventRemove();
					ButtonWealth.onClick.RemoveListener (ButtonWealthOnClick);
					ButtonProfit.onClick.RemoveListener (ButtonProfitOnClick);
					Return.onClick.RemoveListener (ActiveBindEvent);
				}
			
				/// <summary>
				/// 添加事件监听，在脚本初始化之后，调用此函数，添加事件监听
				/// </summary>
				private void AddLsitener()
				{
                    // Subscribed once in Awake rather than on each show, so these listeners remain
                    // registered while the page is hidden, until OnDestroy.
                    EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.Rank_ShowWealth_Event, WealthShowListResult);
                    EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_GetUserInfoByID_Event, GetUserInfoResult);
                    EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.Rank_ShowProfit_Event, ProfitListRequestResult);
				}
				/// <summary>
				/// 释放排行榜时，调用此函数，移除事件监听
				/// </summary>
				private void RemoveListener()
				{
					// Handles teardown when EventCenter.Instance is already null by skipping the
					// removals.
					if(EventCenter.Instance==null)
					{
						return;
					}
					EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.Rank_ShowWealth_Event, WealthShowListResult);
                    EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_GetUserInfoByID_Event, GetUserInfoResult);
                    EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.Rank_ShowProfit_Event, ProfitListRequestResult);
				}
				/// <summary>
				/// 监听函数，财富排行榜数据接收完毕之后，先判断是否在榜上，然后再赋值
				/// </summary>
				/// <param name="evt"></param>
				private void WealthShowListResult(IEvent evt)
				{
						// Draws every cached row. childCount minus one is the number of existing
						// rows, so with 5 children, rows 0 to 3 reuse children 1 to 4 and row 4
						// onward is instantiated.
						for(int i = _Content.Wealth.Count, j = 0; j < i; j++)
						{
							// A match sets the bottom text to the 1-based position; for example,
							// the player at index 2 reads rank 3. With no match, the text keeps
							// its previous value.
							if (_Content.Wealth[j]._userID == _Content.userInfo.UserID)
							{
								BottomTextShow (true, j + 1);
							}
							if(j >= Content.childCount-1)								
							{
								RankItem.GetInstance(Item, Content, _Content.Wealth[j]);
							}
							else
							{
								Content.GetChild(j+1).GetComponent<RankItem>().SetData(_Content.Wealth[j]);
							}
						}
				}
				/// <summary>
				/// 监听函数，盈利排行榜数据接收完毕之后，先判断是否在榜上，然后再赋值
				/// </summary>
				/// <param name="evt"></param>
				private void ProfitListRequestResult(IEvent evt)
				{
					// Same drawing as the wealth handler, applied to Profit.
					for(int i = _Content.Profit.Count, j = 0; j < i; j++)
					{
						if(_Content.Profit[j]._userID == _Content.userInfo.UserID)
						{
							BottomTextShow(true, j + 1);
						}
						if (j >= Content.childCount-1)
						{
							RankItem.GetInstance(Item, Content, _Content.Profit[j]);
						}
						else
						{
							Content.GetChild(j+1).GetComponent<RankItem>().SetData(_Content.Profit[j]);
						}
					}
				}
				/// <summary>
				/// 监听函数，玩家信息，玩家注册返回接口类为OtherInfoContent
				/// </summary>
				/// <param name="evt"></param>
				private void GetUserInfoResult(IEvent evt)
				{
					// The cast expects this listener to receive only RankGetUserInfo. The struct's
					// fields are copied as text or a sprite into UserInfoOtherData.
					RankGetUserInfo G = evt as RankGetUserInfo;
					userData = new UserInfoOtherData ();
					userData._userID = G.data.uerID.ToString ();
					userData._userLogo = UserInfo.UserLogoIconByLogoId (G.data.logoID);
					userData._userName =HNNetToolKit.Instance.SbyteArrayToString(G.data.nickName);
					userData._userSign = HNNetToolKit.Instance.SbyteArrayToString(G.data.signText);
					userData._userMoney = G.data.money.ToString ();
					
					// Without a registered OtherInfoContent, the data is built but no page opens.
					if(GameController.Instance.GetContent<OtherInfoContent>()==null)
					{
						Debug.Log("没有注册OtherInfoContent！");
						return;
					}
					GameController.Instance.GetContent<OtherInfoContent>().RequestEnter(userData);
				}
				
				private void ButtonWealthOnClick()
				{
					// Clicking the active tab does nothing, so no tween or request starts.
					if(rankListType == RankListType.WEALTH)
					{
						return;
					}
					rankListType = RankListType.WEALTH ;
					TextColorChange(ImageWealth.transform.parent.localPosition,0);
				}
				
				
				private void ButtonProfitOnClick()
				{
					if(rankListType == RankListType.PROFIT)
					{
						return;
					}
					rankListType = RankListType.PROFIT;
					// Passes the profit tab's position and request type 2. That type is forwarded
					// unchanged to RequestProfitList if the list has to be fetched.
					TextColorChange(ImageProfit.transform.parent.localPosition,2);
				}
				private void TextColorChange(Vector3 destPos, int RankType)
				{
					// Both tab buttons stay disabled for the 0.2-second slide, so a second click
					// cannot start an overlapping move. They are re-enabled in the OnComplete
					// callback.
					ButtonWealth.enabled = false;
					ButtonProfit.enabled = false;
					ButtonHandle.DOLocalMove (destPos, 0.2f).SetEase (Ease.Linear).OnComplete (delegate() {
						TextColorChanggeAndSendData(RankType);});
				}
				private void TextColorChanggeAndSendData(int RankType)
				{
					ButtonWealth.enabled = true;
					ButtonProfit.enabled = true;
					// rankListType was set before the tween started, so the callback draws
					// whichever tab was clicked last.
					if(rankListType == RankListType.WEALTH)
					{
						ImageWealth.sprite = wealthSprite[1];
						ImageProfit.sprite = profitSprite[0];
						Content.gameObject.SetActive(true);
						// Hides every child, the template included, before redrawing. SetData and
						// GetInstance reactivate only the rows that receive data.
						for(int i = 0; i <  Content.childCount; i++)
					    {
							Content.GetChild(i).gameObject.SetActive(false);
					    }

					    BottomTextShow(false);
						// An empty cache triggers a request for 30 rows, and drawing waits for the
						// end-of-list event. Otherwise the cached rows are drawn at once.
						if(_Content.Wealth.Count <= 0)
						{
							_Content.RequestWealthList (30,RankType);
						}
						else
						{
							for (int i = _Content.Wealth.Count, j = 0; j < i; j++) 
							{
								if( _Content.Wealth[j]._userID == _Content.userInfo.UserID)
								{
									BottomTextShow(true, j+1);
								}
								if (j >= Content.childCount-1) 
								{
								RankItem.GetInstance (Item, Content, _Content.Wealth [j]);
								} 
								else 
								{
									Content.GetChild (j+1).GetComponent <RankItem> ().SetData (_Content.Wealth [j]);
								}	
							}
						}
					}
					else
					{
						ImageWealth.sprite = wealthSprite[0];
						ImageProfit.sprite = profitSprite[1];
						Content.gameObject.SetActive(true);
						for(int i = 0; i <  Content.childCount; i++)
						{
							Content.GetChild(i).gameObject.SetActive(false);
						}

						BottomTextShow(false);
						if(_Content.Profit.Count <= 0)
						{
							_Content.RequestProfitList (30,RankType);
						}
						else
						{
							for(int i = _Content.Profit.Count, j = 0; j < i; j++)
							{
								if(_Content.Profit[j]._userID == _Content.userInfo.UserID)
								{
									BottomTextShow(true, j+1);
								}
								if(j >= Content.childCount-1)
								{
									RankItem.GetInstance (Item, Content, _Content.Profit [j]);
								}
								else
								{
									Content.GetChild(j+1).GetComponent<RankItem>().SetData(_Content.Profit[j]);
								}
							}
						}
					}
				}

				/// <summary>
				/// 设置界面底部文字显示
				/// IsRanked 是否在榜上，
				/// RankIndex 排名
				/// </summary>
				/// <param name="IsRanked"></param>
				/// <param name="RankIndex"></param>
				private void BottomTextShow(bool IsRanked, int RankIndex = 0)
				{
					// The wording depends on the current tab; for example, rank 3 on the profit
					// tab shows the profit-ranking message with 3.
					if(IsRanked)
					{
						if(rankListType == RankListType.PROFIT)
						{
							TextBottom.text = "您现在的盈利排名：" + RankIndex.ToString() + "！";
						}
						else
						{
							TextBottom.text = "您现在的财富排名：" + RankIndex.ToString() + "！";
						}
					}
					else
					{
						TextBottom.text = "您暂未进入榜单！加油吧！";
					}
				}

				protected override void OnDisable()
				{
					base.OnDisable ();
				}
				 
				private void OnDestroy()
				{
				    RemoveListener();
				}
			
				public override void ActiveBindEvent ()
				{
					// Leaving the page moves the highlight and sprites back to the wealth tab
					// without a tween, matching the wealth request made on the next entry.
					if(rankListType == RankListType.PROFIT)
					{
						rankListType = RankListType.WEALTH;
						ButtonHandle.localPosition = ImageWealth.transform.parent.localPosition;
						ImageWealth.sprite = wealthSprite[1];
						ImageProfit.sprite = profitSprite[0];
					}
					// Both caches are emptied so that a later tab switch asks the server again
					// instead of drawing rows from an earlier visit.
					_Content.Profit.Clear();
					_Content.Wealth.Clear();
					Content.gameObject.SetActive (true);
					base.ActiveBindEvent ();
				}

				private void Start()
				{
				}

				private void Update()
				{
				}
		}
	}
