/*
 * Groups four activity panels (seven-day login, lucky bag, handsel rank and recharge box) behind
 * one ActivityContent, and passes each lifecycle call to all four in a fixed order. Each panel is
 * created with its field, and its property hands it this object's gameController on the first read
 * where the panel's own is still null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RewardsInterface{
	// 活动内容板块
	public class RewardsContent : ActivityContent {


		private Login7DaysContent _7DaysLoginReward = new Login7DaysContent();

		private NSRechargeReward.RechargeBoxContent _RechargeBoxContent = new NSRechargeReward.RechargeBoxContent ();

		public NSRechargeReward.RechargeBoxContent RechargeBoxContent {
			get {
				// The controller is copied lazily, so a panel read before gameController is set
				// keeps null and tries again on a later read.
				if (_RechargeBoxContent.gameController == null)
				{
					_RechargeBoxContent.gameController = gameController;

				}
				return _RechargeBoxContent;
			}
		}

		public Login7DaysContent Login7DaysRewardContent{
			get { 
				if(_7DaysLoginReward.gameController == null){
					_7DaysLoginReward.gameController = gameController;

				}
				return _7DaysLoginReward;
			}
		}
			
		private LuckyBagContent _LuckyBagContent = new LuckyBagContent ();

		public LuckyBagContent LuckyBagContent{
			get {
				if (_LuckyBagContent.gameController == null) {
					_LuckyBagContent.gameController = gameController;
				}
				return _LuckyBagContent;
			}
		}

		private HandselRank.HandselRankContent _HandSelContent = new HandselRank.HandselRankContent ();

		public HandselRank.HandselRankContent HandselRankContent {
			get {
				if(_HandSelContent.gameController == null){
					_HandSelContent.gameController = gameController;
				}
				return _HandSelContent;
			}
		}

		// 清除数据
		public override void ClearData ()
		{
			// ClearData and the lifecycle hooks use the fields directly, so they reach panels
			// whose properties were never read and which may still lack a controller.
			_7DaysLoginReward.ClearData ();
			_LuckyBagContent.ClearData ();
			_HandSelContent.ClearData ();
			_RechargeBoxContent.ClearData ();
		}

		public override void OnLoginComplate () {
			_7DaysLoginReward.OnLoginComplate ();
			_LuckyBagContent.OnLoginComplate ();
			_HandSelContent.OnLoginComplate ();
			_RechargeBoxContent.OnLoginComplate ();
		}
		public override void OnEnterHall (bool bFristEnter) {
			_7DaysLoginReward.OnEnterHall(bFristEnter);
			_LuckyBagContent.OnEnterHall (bFristEnter);
			_HandSelContent.OnEnterHall (bFristEnter);
			_RechargeBoxContent.OnEnterHall (bFristEnter);
		}
	}
}
