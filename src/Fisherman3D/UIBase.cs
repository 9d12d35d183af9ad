/*
 * Runs the in-game HUD. Awake publishes the component through the static instance, hides every gun
 * platform, initializes them and fills the rate table. The lock, speed and auto-attack buttons
 * each toggle a flag, check a VIP permission only when turning on, and push the result to
 * FishManager, InputManager or GameConfig. While the HUD is enabled it listens for the super-user
 * config, which shows or hides the super account button, and for the hall's quit notice. Quitting
 * hands DestroyThisGame to the room's quit flow as its callback, and the remaining methods open
 * and close panels and animate the collapsible button bar.
 */
using EventHandleModel;
using ClientPlat;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fisherman3D
{
	//UI背景
    public class UIBase : MonoBehaviour
    {
		public Camera uiCamera;
		/// <summary>
		/// Assigned in Awake, so it refers to the most recently awakened UIBase.
		/// </summary>
		public static UIBase instance;
		public Transform effectList; //特效列表
		public Transform goldList;   //金币列表
		public GunPlatform[] platforms; //四个位置
		public UnityEngine.Sprite[] coins; //金币精灵

		//三个界面
		public GameObject settingPanel;//设置界面
		public GameObject ratePanel;//赔率面板
		public GameObject superPanel;//超级账号
		public GameObject CalcPanelUI;//点控测试面板

        public Slider soundVolumeSlider;      //声音滑动条
		public Slider backgroundVolumeSlider; //背景滑动条

        [SerializeField]
        private Transform superBtn;  //超级账户按钮
        //锁定鱼图片
        public GameObject lockedBg;
		public GameObject lockEffect;
        private bool locked;
        public GameObject lockFishTip;//锁定了鱼
		//加速按钮
        private bool SpeedAttacked;//加速
        public GameObject SpeedAttackedBg;//加速充能背景
        public GameObject SpeedAttackEff;
		//自动攻击按钮
        private bool AutoAttacked;
        public GameObject AutoAttackedBg;
        public GameObject AutoAttackEff;
		//更多按钮
        private bool Isunfold;
		//展示背景
		[SerializeField]
		private Image unfoldBk;
        [SerializeField]
        private Image sliceBk;
        private bool isAnime;
        [SerializeField]
        private Vector2 speed = new Vector2(31f, 0f);

		//初始化
		void Awake ()
		{
			instance = this;
			// Each platform is hidden before InitData runs.
			foreach (var p in platforms) 
			{
				p.gameObject.SetActive (false);
			}
			InitData ();
		}
		
		// 加载数据
		public void InitData()
        {
			foreach (var p in platforms)
			{
				p.InitData();
			}
            UpdateRate();
        }

        public void RotatePlatform()
        {
            // Rotate is relative, so each call flips the Platforms container by 180 degrees and a
            // second call undoes the first. For platforms 0 and 1, the prize text, score, gun, gun
            // parent and user name are each turned a further 180 degrees as well.
            Vector3 eulerAngles = new Vector3(0, 0, 180);
            transform.Find("Platforms").Rotate(eulerAngles);
            for (int i = 0; i < 2; i++)
            {
                platforms[i].prizeText.transform.Rotate(eulerAngles);
                platforms[i].score.transform.Rotate(eulerAngles);
                platforms[i].gun.transform.parent.Rotate(eulerAngles);
                platforms[i].gun.transform.Rotate(eulerAngles);
                platforms[i].UserName.transform.Rotate(eulerAngles);
            }
        }

		void OnEnable()
		{
			AddListener ();
		}

		void OnDisable()
		{
			RemoveListener ();
		}
		
		//添加监听
		private void AddListener()
		{
			EventCenter.Instance.AddEventListener (DataEventID.SuperConfig, SuperBtnShow);//超级账户按钮
			EventCenter.Instance.AddEventListener (HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent); //游戏推出事件，可以调用大厅的
		}

		//移除监听
		private void RemoveListener()
		{
			if (EventCenter.Instance == null)
			{
				return;
			}
			EventCenter.Instance.RemoveEventListener (DataEventID.SuperConfig, SuperBtnShow);
			EventCenter.Instance.RemoveEventListener (HallEvent.HNHallEventID.NotifyCallGameQuit, OnQuitGameEvent);
		}
		
		//退出游戏
		private void OnQuitGameEvent(IEvent evt)
		{
			RoomInterface.NotifyCallGameQuitEvent exitEvent = evt as RoomInterface.NotifyCallGameQuitEvent;
			// Quits only when the notice names this game's id. If the comparison throws, for
			// example while reading the connection details, the game quits anyway.
			try
			{
				//如果返回的名字ID是这一款游戏 则允许退出;
				if (exitEvent != null && exitEvent.GameNameID == RoomSocket.Instance.ConnectDetail.nameId)
				{
					QuitGame(exitEvent.NextState);
				}
			}
			catch (Exception)
			{
				QuitGame(exitEvent.NextState);
			}
		}
		
		//初始化
		public void Init()//初始化UIBase界面
		{
			FishManager.instance.lockedFish = false;
		}
		
		//锁定鱼
		public void LockFish()
		{
			// Permission is checked only when turning the lock on; turning it off is always
			// allowed. Any toggle also clears FishManager.selectFish.
			if (!locked && !GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableLockFish))
				return;
			locked = !locked;
			FishManager.instance.lockedFish = locked;
			FishManager.instance.selectFish = false;
			if (locked)
			{
                lockedBg.SetActive(true);
				lockFishTip.SetActive(true);
				lockEffect.SetActive(true);
			}
			else
			{
				CloseLockTips();
				lockedBg.SetActive(false);
				lockEffect.SetActive(false);
			}
		}

        public void SetLockFish(bool lo)
        {
            // The flag is set to the opposite of lo so that the toggle in LockFish ends at lo. If
            // lo is true and the permission is missing, LockFish returns early and locked stays
            // false without showing the lock visuals.
            locked = !lo;
            LockFish();
        }

		//关闭锁定
		public void CloseLockTips()
		{
			lockFishTip.SetActive(false);
		}
        //速度攻击
        public void SpeedAttackFish()
        {
            // Same rule as LockFish: permission is needed only to switch on. shootSpeed becomes
            // 0.2 while on and 0.4 when off.
            if (!SpeedAttacked && !GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableSpeed))
                return;
            SpeedAttacked = !SpeedAttacked;
            if (SpeedAttacked)
            {
                StartSpeedAttackFish();
            }
            else
            {
                StopSpeedAttackFish();
            }
        }

        private void StartSpeedAttackFish()
        {
            if (!SpeedAttackedBg.activeSelf)
                SpeedAttackedBg.SetActive(true);
            if (!SpeedAttackEff.activeSelf)
                SpeedAttackEff.SetActive(true);
            InputManager.instance.shootSpeed = 0.2f;
        }

        private void StopSpeedAttackFish()
        {
            if (SpeedAttackedBg.activeSelf) SpeedAttackedBg.SetActive(false);
            if (SpeedAttackEff.activeSelf) SpeedAttackEff.SetActive(false);
            InputManager.instance.shootSpeed = 0.4f;
        }
        //打开自动攻击
        public void AutoAttackFish()
        {
            // Same permission rule as LockFish. The on state is stored in GameConfig.IsAutoAttack.
            if (!AutoAttacked && !GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableAuto))
                return;
            AutoAttacked = !AutoAttacked;
            if (AutoAttacked)
            {
                StartAutoAttackFish();
            }
            else
            {
                StopAutoAttackFish();
            }
        }
        //开始自动攻击
        private void StartAutoAttackFish()
        {
            if (!AutoAttackedBg.activeSelf)
                AutoAttackedBg.SetActive(true);
            if (!AutoAttackEff.activeSelf)
                AutoAttackEff.SetActive(true);
            Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack = true;
        }
        //停止自动攻击
        public void StopAutoAttackFish()
        {
            if (AutoAttackedBg.activeSelf) AutoAttackedBg.SetActive(false);
            if (AutoAttackEff.activeSelf) AutoAttackEff.SetActive(false);
            Tools.HNSingleton<GameConfig>.Instance.IsAutoAttack = false;
        }
        //点击更多按钮
        public void ButtonMoreClick()
        {
            // The flag flips before the coroutine starts. If an animation is still running, the
            // new coroutine exits at once.
            Isunfold = !Isunfold;
            StartCoroutine(MoreClickAnime(Isunfold));
        }
        //更多按钮的展开
        IEnumerator MoreClickAnime(bool value)
        {
            if (isAnime)
                yield break;
            isAnime = true;
            Vector2 minSize = new Vector2(104, 106);
            Vector2 maxSize = new Vector2(420, 106);
            if (value)
            {
                // In both directions the stretched unfoldBk image is shown instead of sliceBk
                // while it animates. Only a finished collapse swaps them back.
                sliceBk.gameObject.SetActive(false);
                unfoldBk.gameObject.SetActive(true);
                // Example with speed 31: expanding from 104, ten steps reach 414 and the eleventh
                // reaches 445, which ends the loop and is snapped back to 420. When collapsing,
                // the eleventh step from 420 reaches 79 and is snapped to 104.
                while (unfoldBk.rectTransform.sizeDelta.x < maxSize.x)
                {
                    unfoldBk.rectTransform.sizeDelta += speed;
                    // The size changes one step per frame, applied at the end of each frame.
                    yield return new WaitForEndOfFrame();
                }
                unfoldBk.rectTransform.sizeDelta = maxSize;
                isAnime = false;
            }
            else
            {
                sliceBk.gameObject.SetActive(false);
                unfoldBk.gameObject.SetActive(true);
                while (unfoldBk.rectTransform.sizeDelta.x > minSize.x)
                {
                    unfoldBk.rectTransform.sizeDelta -= speed;
                    yield return new WaitForEndOfFrame();
                }
                unfoldBk.rectTransform.sizeDelta = minSize;
                sliceBk.gameObject.SetActive(true);
                unfoldBk.gameObject.SetActive(false);
                isAnime = false;
            }
        }
        //添加超级账户按钮
        public void SuperAccount()
        {
            // The panel opens only when GameManager.admin is 1. The button itself is shown or
            // hidden by SuperBtnShow.
            if (GameManager.instance.admin == 1)
            {
                superPanel.SetActive(true);
            }
        }
        //添加超级账户按钮是否可见
        private void SuperBtnShow(IEvent e)
        {
            S_C_Super_ConfigEvent eventdata = e as S_C_Super_ConfigEvent;
            if (eventdata.data.bSuperUser == 1)
            {
                superBtn.gameObject.SetActive(true);
            }
            else
            {
                superBtn.gameObject.SetActive(false);
            }
        }
        //更新赔率表
        public void UpdateRate()
        {
            // Example: index 3 writes fish_multiple[3] followed by 倍 into FishList/fish (3)/num.
            // Indexes with no matching row are skipped.
            for (int i = 0; i < Tools.HNSingleton<GameConfig>.Instance.fish_multiple.Length; ++i)
            {
                Transform o = ratePanel.transform.Find("FishList/fish (" + i + ")/num");
                if (o)
                {
                    o.GetComponent<Text>().text = Tools.HNSingleton<GameConfig>.Instance.fish_multiple[i] + "倍";
                }
            }
        }
		//打开赔率面板 cLose open
        public void OpenRatePanel()
		{
			if (!ratePanel.activeSelf)
				ratePanel.SetActive (true);
		}
        public void CloseRatePanel()
        {
            if (ratePanel.activeSelf)
            {
                ratePanel.SetActive(false);
            }
        }
        public void OpenCalcPanel()
        {
            // CalcFish runs only when the panel goes from closed to open.
            if (!CalcPanelUI.activeSelf)
            {
                CalcPanelUI.SetActive(true);
                CalcPanel.Intance.CalcFish();
            }
        }
        public void CloseCalcPanel()
        {
            if (CalcPanelUI.activeSelf)
            {
                CalcPanelUI.SetActive(false);
            }
        }
		//设置界面
        public void OpenSettingPanel()
		{
			// The settings view is shown through PopGameSetting rather than settingPanel, which
			// CloseSettingPanel still hides.
			CellInteraction.PopGameSetting.ShowOptions (null);
        }
        public void CloseSettingPanel()
        {
            if (settingPanel.gameObject.activeSelf)
            {
                settingPanel.gameObject.SetActive(false);
            }
        }
        public void SetVoice(float f)
        {
            HNAudioManager.Instance.SetSoundVolume(f);
        }
        public void SetSound(float s)
        {
            HNAudioManager.Instance.SetBackgroundVolume(s);
        }
		//退出操作 调用大厅流程
        private void QuitGame(BLMGameRunState state)
		{
			// DestroyThisGame is passed as the callback, together with the requested next state.
			GameController.Instance.RoomContent.QuitPlayGame (this.DestroyThisGame,state);
		}
		//清除数据 清除游戏逻辑表的操作
		private void DestroyThisGame()
		{
			// Game data is cleared before the logic table is destroyed.
			GameManager.instance.ClearData();
			GameLogicTable.Instance.DestroySelf ();//销毁游戏逻辑表
		}
		//点击退出按钮
		public void ReturnHall()
		{
			// The quit runs only from the dialog's confirm callback, and it always requests the
			// InRoom state.
			MessageBox.Show("确定退出到大厅？", null, () => { QuitGame(BLMGameRunState.InRoom); }, false);
		}
    }
}
