/*
 * Fills the settlement panel from the rotation result and the game-finish result that
 * SystemControl holds. Awake caches the bet and win labels and eleven animal slots under
 * AnimalList0. Enabling the object runs ShowGameResult, which calls ShowResult and plays the "End"
 * background, and disabling it hides every slot. ShowResult reveals one slot per winning area and
 * lets ShowArea set its animal, background colour and multiplier, then writes the bet and win
 * amounts.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace Forest
{
	public class Forest_SettleUI : MonoBehaviour
	{
		private Text BetMoney;
		private Text GetMoney;

		/// <summary>
		/// Eleven slots, matching the loop bound in Awake; ShowResult indexes these by round, so
		/// the win-area count it reads must not exceed 11.
		/// </summary>
		private Transform[] AnimalIcon = new Transform[11];
		private Image[] BG = new Image[11];
		private Image[] Icon = new Image[11];
		private Text[] Multiple = new Text[11];

		void Awake()
		{
			BetMoney = transform.Find("BetMoneyNum").GetComponent<Text>();
			GetMoney = transform.Find("GetMoneyNum").GetComponent<Text>();
			
			for(int i = 0;i < 11;i++)
			{
				string path = "Animal"+i;
				AnimalIcon[i] = transform.Find("AnimalList0/"+path);
				BG[i] = AnimalIcon[i].Find("AnimalDemo (1)/BG").GetComponent<Image>();
				Icon[i] = AnimalIcon[i].Find("AnimalDemo (1)/Icon").GetComponent<Image>();
				Multiple[i] = AnimalIcon[i].Find("AnimalDemo (1)/Text").GetComponent<Text>();
			}
		}

		public void ShowResult()
		{
			RotateResult rr = SystemControl.Instance.GetRotateResult();
			// If either result is missing, the method logs and returns before any slot or amount
			// is touched.
			if(rr == null)
			{
				HNLogger.ErrorInfoCPlusPlus("T_SC_Result is null","DisplayResult","ShowResult");
				//转盘结算数据为空
				return;
			}

			byte[] result = rr.bywinArea;
			byte AreaNum = rr.ByWinAreaNum;

			GameEndResult gameResult = SystemControl.Instance.GetFinishedResult();
			if(gameResult == null)
			{
				HNLogger.Log("T_SC_GameFinishResult is null","DisplayResult","ShowResult");
				//主游戏结算数据为空
				return;
			}

			long WinMoney = gameResult.i64dWinMoney;

			long BetNum = gameResult.i64dNoteMoney;

			// RoundCount is how many leading entries of bywinArea are displayed, one per slot
			// starting at slot 0.
			int RoundCount = Tools.HNSingleton<Toolkit>.Instance.ByteToInt(AreaNum);

			gameObject.SetActive(true);
			for(int i=0;i<RoundCount;i++)
			{
				AnimalIcon[i].gameObject.SetActive(true);
				byte j = result[i];
				ShowArea(i,j);
			}

			ShowBetNum(BetNum);
			ShowWinNum(WinMoney); 
			gameObject.SetActive(true);
		}
		
		/// <summary>
		/// The sprite is always set. In GS_CHILD_HANDSEL mode the multiplier label is hidden. An
		/// area of 0 leaves the label as it was. Otherwise the odds come from
		/// CurrentMultiplying[winarea - 1], so area 5 reads index 4.
		/// </summary>
		void ShowArea(int i,byte winarea)
		{
			GameType type = SystemControl.Instance.GetGameType();
			showAnimals(i,winarea);
			if(type == GameType.GS_CHILD_HANDSEL)
			{
				Multiple[i].gameObject.SetActive(false);
				return;
			}
			if(winarea<= 0)
			{
				return;
			}
			int odds = Tools.HNSingleton<ReceiveData>.Instance.CurrentMultiplying[winarea - 1];
			UnityEngine.Debug.Log ("odds:" + odds);
			Multiple[i].gameObject.SetActive (true);
			Multiple [i].text = "X" + odds;
		}

		/// <summary>
		/// The animal is chosen by range: 0–3 rabbit, 4–6 monkey, 7–9 panda, 10 and up lion. The
		/// background is yellow for multiples of 3, red for 1, 4, 7 or 10, and green otherwise. For
		/// example, 4 gives a monkey on red, and 9 gives a panda on yellow.
		/// </summary>
		private void showAnimals(int i,byte winarea)
		{
			AwardResult binResult = (AwardResult)winarea;  //为中奖的区域解析出灯的图案
			int result = (byte)binResult;
			
			if(result < 4)//兔子
			{
				Icon[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigRabbit", 0);
			}
			else if(result < 7)//猴子
			{
				Icon[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigMonkey", 0);
			}
			else if(result < 10)//熊猫
			{
				Icon[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigPander", 0);
			}
			else//狮子
			{
				Icon[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigLion", 0);
			}
			
			if(result%3 == 0)//金色：金兔，金猴，金熊猫，狮王
			{
				BG[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigYellowBG", 0);
			}
			else if(result == 1 || result == 4 || result == 7 || result == 10)   //红色
			{
				BG[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigRedBG", 0);
			}
			else  //绿色
			{
				BG[i].sprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("BigGreenBG", 0);
			}
		}

		public void ShowBetNum(long BetNum)
		{
			BetMoney.text = UtilsTool.GetMoneyStringByLong(BetNum);
		}
		
		/// <summary>
		/// A loss is shown as "-" followed by the formatted absolute value. The signed amount is
		/// passed on unchanged to ShowWinChip.
		/// </summary>
		public void ShowWinNum(long WinNum)
		{
			if(WinNum < 0)//赢负
			{
				string moneyText = UtilsTool.GetMoneyStringByLong(-WinNum);
				GetMoney.text = "-" + moneyText;
			}
			else//赢正
			{
				GetMoney.text = UtilsTool.GetMoneyStringByLong(WinNum);
			}
			Forest_LabelInfoManager.Instance.ShowWinChip(WinNum); 
		}

		/// <summary>
		/// 显示游戏结果
		/// </summary>
		void ShowGameResult()
		{
			ShowResult();
			//启动结算结束的音效
			GameResource.Instance.PlayBackground("End");
			gameObject.SetActive(true);
		}
		
		/// <summary>
		/// 隐藏
		/// </summary>
		void HideGameResult()
		{
			for(int i = 0;i < AnimalIcon.Length;i++)
			{
				AnimalIcon[i].gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
		}

		void OnEnable()
		{
			ShowGameResult();
		}
		void OnDisable()
		{
			HideGameResult();
		}
	}
}
