/*
 * Draws one leaderboard row from a RankItemData and lets the player open that row's player
 * details. GetInstance clones the row template under the list and calls SetData. SetData activates
 * the object, stores the data and fills the widgets. A click sends the row's user id to
 * RankContent.RequestPlayerInfo. RankItemData is the plain holder that RankContent fills from each
 * ranking packet.
 */
using Common;
using Tools;
using UnityEngine;
using EventHandleModel;
using UserInterface;
using UnityEngine.UI;
using CellInteraction;

namespace HallInterface
{
	/// <summary>
	/// 单条总排行榜数据结构
	/// </summary>
	public class RankItem : MonoBehaviour 
	{ 
		public Image RankIndexSpr;	//排名框背景，用于标示玩家是第几名
		public Text RankIndexText;	//玩家的排名
		public Image RankPlayerHeadIcon;	//玩家头像
		public Text RankPlayerName;	//玩家昵称
		public Text RankPlayerVipLevel;	//玩家VIP等级
		public Text RankPlayerSignature;//玩家个性签名
		public Text RankPlayerMoney;	//玩家金币，也就是财富统计值
		public Button ButtonRankInfo;	//玩家查看个人资料按钮

		/// <summary>
		/// Set only through SetData; until then InitData leaves the widgets untouched.
		/// </summary>
		public RankItemData playerRankData; //单项数据

		/// <summary>
		/// 脚本初始化后调用初始化赋值函数
		/// </summary
		///>
		void Awake()
		{
			InitData();
		}
		/// <summary>
		/// 初始化赋值函数
		/// </summary
		///>
		private void InitData()
		{
			// When Awake runs before SetData, the data is still null, so this logs and returns and
			// SetData fills the row afterwards.
			if(playerRankData == null)
			{
				Debug.Log ("RankData is null!");
				return;
			}
			// Ranks 1 to 3 use a numbered medal sprite with no text; for example, rank 2 loads
			// Sprites/RankImg/Hall_hg2. Rank 7 shows the text 7 over the shared Hall_hg4
			// background.
			if(playerRankData._rankIndex <= 3)
			{
				RankIndexText.text = null;
				RankIndexSpr.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/RankImg/Hall_hg"+playerRankData._rankIndex.ToString());
			}
			else
			{
				RankIndexText.text = playerRankData._rankIndex.ToString();
				RankIndexSpr.sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/RankImg/Hall_hg4");

			}
			RankPlayerHeadIcon.sprite = UserInfo.UserLogoIconByLogoId(playerRankData._playerHeadIcon);
			RankPlayerName.text = playerRankData._playerName;
			RankPlayerSignature.text = playerRankData._playerSignature;
			RankPlayerMoney.text = playerRankData._PlayerMoney;
			// Removing the listener before adding it keeps exactly one click listener, even when
			// SetData is called again on a reused row.
			ButtonRankInfo.onClick.RemoveListener (ItemButtonOnClick);
			ButtonRankInfo.onClick.AddListener (ItemButtonOnClick);

		}

		/// <summary>
		/// 对脚本的初始化赋值操作
		/// </summary>
		/// <param name="tempData"></param>
		public void SetData(RankItemData tempData)
		{
			this.gameObject.SetActive (true);
			playerRankData = tempData;
			InitData();
		}
		/// <summary>
		/// 实例化一个单项排行榜
		/// </summary>
		/// <param name="item"></param>
		/// <param name="parent"></param>
		/// <param name="itemData"></param>
		/// <returns></returns>
		public static RankItem GetInstance(GameObject item, Transform parent, RankItemData itemData)
		{
			GameObject TempItem = Instantiate(item);
			// Appending as the last sibling keeps child order equal to list order, which RankView
			// relies on when it reuses child j+1 for row j. Scale is reset to one after
			// reparenting.
			TempItem.transform.parent = parent;
			TempItem.transform.SetAsLastSibling();
			TempItem.transform.localScale = Vector3.one;
			RankItem e = TempItem.GetComponent<RankItem>();
			e.SetData (itemData);
			TempItem.SetActive (true);
			return e;

		}
		/// <summary>
		/// 按钮监听函数，点击时，向服务器请求该玩家的信息
		/// </summary>
		private void ItemButtonOnClick()
		{
			// Finds RankContent through the GameController singleton. The player details come back
			// later as an event, not as a return value.
			GameController.Instance.GetContent<RankContent>().RequestPlayerInfo(playerRankData._userID);
		}
		/// <summary>
		/// 当脚本释放时，重新设置该脚本
		/// </summary>
		void OnDisable () {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 财富排行榜数据类，数据格式
	/// </summary>
	public class RankItemData
	{
		private int rankIndex;//玩家的排名
		private int playerHeadIcon;//玩家头像
		private string playerName;//玩家昵称
		private int playerVipLevel;//玩家VIP等级
		private string playerSignature;//玩家个性签名
		private string PlayerMoney;//玩家的金币，也就是财富数量
		private int userID;//玩家的ID，在进行玩家数据查询时用到

		public int _rankIndex{get{ return rankIndex;} set{ rankIndex = value;}}
		public int _playerHeadIcon{get{ return playerHeadIcon;} set{ playerHeadIcon = value;}}
		public string _playerName{get{ return playerName;} set{ playerName = value;}}
		public int _playerVipLevel{get{ return playerVipLevel;} set{ playerVipLevel = value;}}
		public string _playerSignature{get{ return playerSignature;} set{ playerSignature = value;}}
		public string _PlayerMoney{get{ return PlayerMoney;} set{ PlayerMoney = value;}}
		public int _userID{get{ return userID;} set{ userID = value;}}
	}
}
