/*
 * Runs a one-shot prize wheel. Init spreads the reward over eight segments and marks a winning
 * one. The start button pulls a lever, and one second later StartRotate picks a target tick.
 * Update then drives a state machine held in PanCurState that spins the wheel, flicks the pointer
 * past each 12-degree tick and settles on the target. At the end it sends a request through the
 * platform socket. A successful sign-result event shows a message and flies piles of coin images
 * into the gold label, then credits the reward and destroys the window.
 */
using UnityEngine;
using EventHandleModel;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using HallEvent;
using Tools;
using UnityEngine.EventSystems;

namespace HallUI
{
	public class HallRotateControl : MonoBehaviour
	{
		private Button UI_Btn_Open, UI_Btn_Close;
		private RectTransform UI_Pan,hand,rocker,rockerBall,BarPoint;
		private List<Text> RewardList = new List<Text>();
		/// <summary>
		/// Segment widths in 12-degree ticks; they sum to 30, one full turn, so segment i starts at
		/// the sum of the earlier entries. Init also uses them as payout ratios.
		/// </summary>
		private int[] PanRates = new int[]{1,6,2,4,3,4,6,4};
		/// <summary>
		/// PanIndex counts ticks the wheel has passed, starting at 1. PanCurState starts at 4,
		/// which Update ignores, so nothing moves until StartRotate sets it to 0.
		/// </summary>
		private int PanIndex,PanCurState = 4;
		/// <summary>
		/// Speeds are in degrees per second; MinRotSpeed is the floor reached while braking and the
		/// reverse speed in PanBack.
		/// </summary>
		private float PanCurTime, MinRotSpeed = 3;
		private int GetReward = 0;
		private int RewardIndex, PanStopIndex; 
		/// <summary>
		/// PanLastAngle is the wheel's unwrapped z angle and grows more negative with every turn.
		/// ToBackAngle holds the pointer angle when settling begins.
		/// </summary>
		private float PanSpeed ,PanLastAngle,ToBackAngle;
		private bool IsPlayMusic = false;
		private int IsBack = 0;
		private float StopAngle;
		private int CoinCount = 0;//金币堆数
		private int CoinLast = 0;//最后一堆金币数
		private List<int> RewardValues = new List<int>();
		private bool isSuccess = false;
		private Sprite CoinSprite;
		private List<RectTransform> CoinList = new List<RectTransform>();
		/// <summary>
		/// countTweenNum counts coin sequences still running; TweenOver lets OnComplete run once.
		/// </summary>
		private int countTweenNum = 0;
		private bool TweenOver = false;
		
		private void Awake ()
		{
			CoinSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite ("Coin", "hall/others");
			FindChild ();
		}
		
		private void FindChild ()
		{
			UI_Btn_Open = transform.Find ("BarPanel/ball/StartButton").GetComponent<Button> ();
			UI_Btn_Close = transform.Find ("CloseButton").GetComponent<Button> ();
			UI_Pan = transform.Find ("Rotate") as RectTransform;
			hand = transform.Find ("HandPanel") as RectTransform;
			rocker = transform.Find ("BarPanel") as RectTransform;
			rockerBall = rocker.Find("ball") as RectTransform;
			BarPoint = transform.Find ("stop") as RectTransform;
			
			// Odds children are named 0, 1, 2 and so on and are added in that order, so
			// RewardList[i] is the label of segment i. Init writes to all eight, so at least eight
			// must exist.
			Transform tempTrans = UI_Pan.Find ("Odds");
			int num = tempTrans.childCount;
			for (int i = 0; i < num; i++) {
				Text txt = tempTrans.Find (i.ToString ()).GetComponent<Text> ();
				RewardList.Add (txt);
			}
		}
		
		private void Start ()
		{
			UI_Btn_Open.enabled = true;
			UI_Btn_Close.onClick.AddListener (OnCJClose);
			UI_Btn_Open.onClick.AddListener (OnCJOpen);
			AddEventListen ();
		}
		
		/// <summary>
		/// Sets up the payouts, grows the window to full scale over one second, then starts the
		/// bobbing hand hint.
		/// </summary>
		public void InitData (int money)
		{
			Init(money);

			transform.DOScale(Vector3.one,1f).OnComplete(PlayHandTween);
		}
		
		/// <summary>
		/// Runs via Invoke one second after the start button and picks PanStopIndex, a tick inside
		/// the winning segment. Example: RewardIndex 4 gives lastValue 1+6+2+4+3 = 16 and curValue
		/// 13, so Random.Range(13, 16) is clamped to 14 or 15, keeping the stop off the segment's
		/// first tick; a one-tick segment uses curValue.
		/// </summary>
		public void StartRotate ()
		{
			PanIndex = 1;
			PanCurTime = 0;
			IsBack = 0;
			StopAngle = Random.Range(13f, 15.1f);
			PanCurState = 0;
			
			int lastValue = 0;
			int curValue = 0;
			if(RewardIndex > 0) {
				for(int i = 0;i <= RewardIndex;i++) {
					lastValue += PanRates[i];
				}
				curValue = lastValue - PanRates[RewardIndex];
				PanStopIndex = Random.Range(curValue, lastValue);
				if(IsBack > 0)
					PanStopIndex = PanStopIndex - 1;
				if(PanRates[RewardIndex] == 1) {
					PanStopIndex = curValue;
				} else {
					if(PanStopIndex <= curValue) PanStopIndex = curValue + 1;
					if(PanStopIndex >= lastValue) PanStopIndex = lastValue - 1;
				}
			} else {
				// Index 0 is the one-tick segment at tick 0.
				PanStopIndex = 0;
			}
		}
		
		private void AddEventListen ()
		{
			// The server's reply to the Sign call in PanRotationEnd arrives as this event.
			HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent, false);
		}
		
		private void RemoveEventListen ()
		{
			// Skips removal when the event center no longer exists during teardown.
			if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null) {
				HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener (HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent);
			}
		}
		
		private void OnDestroy ()
		{
			// Clears the flag Init set, whether the window closed by button or after the coin
			// animation.
			if (HallUI.HallUIControl.Instance != null)
			{
				HallUI.HallUIControl.Instance.OnPropWindow = false;
			}
			
			RemoveEventListen ();
		}
		
		/// <summary>
		/// Every label gets RewardMoney * rate / winning rate, so the winning segment shows exactly
		/// RewardMoney. Example: 600 with RewardIndex 4 (rate 3): total 30, baseMoney 600*30/3 =
		/// 6000, slot 4 shows 6000*3/30 = 600 and slot 1 (rate 6) shows 1200.
		/// </summary>
		public void Init (int RewardMoney)
		{
			GetReward = RewardMoney;
			RewardIndex = 1;
			int temp = 0;
			int total = 0;
			int baseMoney = 0;
			for (int i = PanRates.Length - 1; i>= 0; i--) {
				total += PanRates[i];
			}
			int splitMoney = RewardMoney * total;
			bool canSplit = false;
			for (int i = 2; i < 7; i++) {
				if (RewardMoney % PanRates [i] == 0) canSplit = true;
			}
			// Ends because canSplit means at least one index in 2 to 6 divides RewardMoney; a
			// random pick that doesn't is retried.
			while (true) {
				// Indices 2 to 6 are chosen when one of their rates (2, 4, 3, 4, 6) divides
				// RewardMoney. Otherwise index 0, whose rate is 1, is used.
				RewardIndex = canSplit ? Random.Range (2, 7) : 0;
				temp = PanRates [RewardIndex];
				if(RewardMoney % temp != 0)	continue;
				baseMoney = splitMoney / temp;
				break;
			}
			for (int i = 0; i < PanRates.Length; i++) {
				temp = PanRates [i];
				int money = baseMoney * temp / total;
				RewardList [i].text = money.ToString ();
			}
			HallUIControl.Instance.OnPropWindow = true;
		}
		
		private void PlayHandTween ()
		{
			// Loops up and down until StopHandTween kills it.
			hand.DOLocalMoveY(220,0.5f).SetLoops(-1, LoopType.Yoyo);
		}
		
		private void StopHandTween ()
		{
			hand.DOKill ();
			hand.gameObject.SetActive (false);
		}
		
		private void PlayRockerTween ()
		{
			// The bar tilts 75 degrees while the ball grows and counter-rotates, all in parallel
			// for 0.35 s, then SequenceRewind returns them. The start sound plays at once, not
			// after the tween.
			Sequence mySequence = DOTween.Sequence();
			Tweener mySequence1 = rocker.DOLocalRotate(new Vector3(75,0, 0), 0.35f);
			Tweener mySequence2 = rockerBall.DOScale(new Vector3 (1.5f, 1.5f, 1.5f), 0.35f);
			Tweener mySequence3 = rockerBall.DOLocalRotate(new Vector3(-75,0, 0), 0.35f);

			mySequence.Append (mySequence1);
			mySequence.Join (mySequence2);
			mySequence.Join (mySequence3);
			mySequence.OnComplete (SequenceRewind);
			
			PlayStart();
		}
		
		private void SequenceRewind()
		{
			Sequence mySequence = DOTween.Sequence();
			Tweener mySequence1 = rocker.DOLocalRotate (Vector3.zero, 0.35f);
			Tweener mySequence2 = rockerBall.DOScale (1f, 0.35f);
			Tweener mySequence3 = rockerBall.DOLocalRotate (Vector3.zero, 0.35f);
			mySequence.Append (mySequence1);
			mySequence.Join (mySequence2);
			mySequence.Join (mySequence3);
		}
		
		private void PlayStart()
		{
			HNSingleton<HNAudioResource>.Instance.Play ("Start");
		}
		
		/// <summary>
		/// UpdateMoney does nothing unless the server confirmed, and it zeroes GetReward so the
		/// coin path cannot add the reward again.
		/// </summary>
		public void OnCJClose ()
		{
			if (GetReward > 0) {
				UpdateMoney ();
			}
			Destroy (gameObject);
			HNSingleton<HNAudioResource>.Instance.PlayUISelect ();
			Resources.UnloadUnusedAssets ();
		}
		
		private void OnCJOpen ()
		{
			OpenReward ();
		}
		
		private void OpenReward ()
		{
			// Disabled and never re-enabled, so the wheel spins once per window. The one-second
			// delay lets the 0.7 s lever pull finish first.
			UI_Btn_Open.interactable = false;
			StopHandTween ();
			PlayRockerTween ();
			this.Invoke ("StartRotate", 1f);
		}
		
		private void Update ()
		{
			// States: 0 spinning, 5 creeping back onto the tick, 6 returning the pointer, 3
			// sending the request, 4 idle.
			switch (PanCurState) {
			case 0:
				PanRotation ();
				break;
			case 3:
				PanRotationEnd();
				break;
			case 5:
				PanBack();
				break;
			case 6:
				PanRotationTO();
				break;
			}
		}
		
		/// <summary>
		/// Each frame the wheel turns clockwise by PanSpeed * deltaTime. Speed ramps at 100 deg/s
		/// per second up to 255. Once PanIndex reaches PanStopIndex + 40, more than a full 30-tick
		/// lap past the target, it brakes at 55 deg/s per second down to MinRotSpeed.
		/// </summary>
		private void PanRotation ()
		{
			PanCurTime += Time.deltaTime;
			int temp = IsBack == 1 ? 41 : 40;
			if (PanIndex >= PanStopIndex + temp) {
				if(PanSpeed != MinRotSpeed) {
					PanSpeed -= Time.deltaTime  * 55f;
					PanSpeed = PanSpeed >= MinRotSpeed ? PanSpeed : MinRotSpeed;
				}
			}
			else
			{
				if(PanCurTime <= 1.1f) {
					PanSpeed = PanCurTime  * 100f;
				} else {
					PanSpeed = PanCurTime  * 100f;
					PanSpeed = PanSpeed <= 255 ? PanSpeed : 255;
				}
			}
			float val = 0;
			// Stop check: slow enough and on the target tick modulo a 30-tick turn. With IsBack
			// not 1, once the wheel is 8 degrees past the tick base -(PanIndex-1)*12, it saves the
			// pointer angle and switches to PanBack.
			if(PanSpeed <= 20f && PanIndex % 30 == PanStopIndex % 30) {
				if(PanLastAngle <= -(float)(PanIndex - 1) * 12f - StopAngle && IsBack == 1) {
					ToBackAngle = BarPoint.localEulerAngles.z;
					PanCurState = 6;
					return;
				} 
				if(PanLastAngle <= -(float)(PanIndex - 1) * 12f - 8f  && IsBack != 1) {
					ToBackAngle = BarPoint.localEulerAngles.z;
					PanCurState = 5;
					return;
				}
				val = PanLastAngle - PanSpeed * Time.deltaTime;
			} else {
				val = PanLastAngle - PanSpeed * Time.deltaTime;
			}
			PanLastAngle = val;
			UI_Pan.localEulerAngles = new Vector3 (0, 0, val);
			// Ticks are crossed 16 degrees past each base, at -16, -28, -40 and so on; crossing
			// one re-arms the tick sound.
			if (val < -(float)(PanIndex - 1) * 12f - 16f) {
				IsPlayMusic = false;
				PanIndex++;
			}
			// Pointer swing limits grow with speed: at 255 it swings between 28 and 36 degrees, at
			// rest between 0 and 32. Inside each tick window it tilts toward barAngle1 then falls
			// back. Mathf.Lerp clamps its fraction to 0..1.
			float barAngle0 = Linear (0f, 28f, PanSpeed / 255f);
			float barAngle1 = Linear (32f, 36f, PanSpeed / 255f);
			if (PanSpeed < 100f) {
				if (val <= -(float)(PanIndex - 1) * 12f - 3.8f && val >= -(float)(PanIndex - 1) * 12f - 12f) {
					float barAngle3 = Linear (barAngle0, barAngle1, (-(float)(PanIndex - 1) * 12f - 4f - val) / 8.2f);
					BarPoint.localEulerAngles = new Vector3 (0, 0, barAngle3);
				} else if (val <= -(float)(PanIndex - 1) * 12f - 12f && val >= -(float)(PanIndex - 1) * 12f - 14f) {
					float barAngle3 = Linear (barAngle1, barAngle0, (-(float)(PanIndex - 1) * 12f - 11f - val) / 2f);
					BarPoint.localEulerAngles = new Vector3 (0, 0, barAngle3);
				}
			} else if (PanSpeed < 200f) {
				if (val <= -(float)(PanIndex - 1) * 12f - 3.8f && val >= -(float)(PanIndex - 1) * 12f - 11f) {
					float barAngle3 = Linear (barAngle0, barAngle1, (-(float)(PanIndex - 1) * 12f - 4f - val) / 7.2f);
					BarPoint.localEulerAngles = new Vector3 (0, 0, barAngle3);
				} else if (val <= -(float)(PanIndex - 1) * 12f - 11f && val >= -(float)(PanIndex - 1) * 12f - 16f) {
					float barAngle3 = Linear (barAngle1, barAngle0, (-(float)(PanIndex - 1) * 12f - 4f - val) / 5f);
					BarPoint.localEulerAngles = new Vector3 (0, 0, barAngle3);
				}
			} else {
				if(val <= -(float)(PanIndex - 1) * 12f - 3.8f && val >= -(float)(PanIndex - 1) * 12f - 11f) {
					float barAngle3 = Linear(barAngle0,barAngle1,(-(float)(PanIndex-1)*12f - 4f - val)/7.2f);
					BarPoint.localEulerAngles = new Vector3(0,0,barAngle3);
				} 
				else if(val <=-(float)(PanIndex-1)*12f - 11f && val >=-(float)(PanIndex-1)*12f - 16f) {
					float barAngle3 = Linear(barAngle1,barAngle0,(-(float)(PanIndex-1)*12f - 4f - val)/5f);
					BarPoint.localEulerAngles = new Vector3(0,0,barAngle3);
				}
			}
			
			// Plays the click once per tick, 12 degrees past its base.
			if (val < -(float)(PanIndex - 1) * 12f - 12f && !IsPlayMusic) {
				IsPlayMusic = true;
				HNSingleton<HNAudioResource>.Instance.Play ("Reel1");
			}
		}
		
		/// <summary>
		/// Returns the pointer toward 0 at 20 deg/s, then moves to state 3.
		/// </summary>
		private void PanRotationTO ()
		{
			PanSpeed = 20;
			ToBackAngle -= PanSpeed  * Time.deltaTime;
			if (ToBackAngle < 0) {
				PanCurState = 3;
				ToBackAngle = 0;
			}
			BarPoint.localEulerAngles = new Vector3 (0, 0, ToBackAngle);
		}
		
		/// <summary>
		/// Turns the wheel back counter-clockwise at 3 deg/s while the pointer eases from
		/// ToBackAngle toward -4, measured from base-8. Past base-3.8 the wheel snaps to base-3.7
		/// and the pointer to 0. Example: PanIndex 45, base -528: it starts at or below -536 and
		/// ends at -531.7.
		/// </summary>
		private void PanBack ()
		{
			PanSpeed = MinRotSpeed;
			float val = PanLastAngle + PanSpeed * Time.deltaTime;
			if (PanLastAngle > -(float)(PanIndex - 1) * 12f - 3.8f) {
				PanCurState = 3;
				val = -(float)(PanIndex - 1) * 12f - 3.7f;
				UI_Pan.localEulerAngles = new Vector3 (0, 0, val);
				BarPoint.localEulerAngles = Vector3.zero;
				return;
			}
			float age = val + (PanIndex - 1) * 12 + 8f;
			age = age >= 0f ? age : 0f;
			float barAngle = Linear (ToBackAngle, -4f, age / 5.2f);
			BarPoint.localEulerAngles = new Vector3 (0, 0, barAngle);
			
			
			PanLastAngle = val;
			UI_Pan.localEulerAngles = new Vector3 (0, 0, val);
		}
		
		private void PanRotationEnd ()
		{
			// Switches to idle first so Sign is called once; its result comes back through
			// HandlerSignEvent.
			PanCurState = 4;
			ClientPlat.PlatFormSocket.Instance.Sign ();
		}
		
		private float Linear (float start, float end, float value)
		{
			return Mathf.Lerp (start, end, value);
		}
		
		/// <summary>
		/// Circular ease-in from start to end as value goes from 0 to 1.
		/// </summary>
		float EaseInCirc (float start, float end, float value)
		{
			end -= start;
			return -end * (Mathf.Sqrt (1 - value * value) - 1) + start;
		}
		
		/// <summary>
		/// Circular ease-out over the same range; value is shifted down by one first.
		/// </summary>
		float EaseOutCirc (float start, float end, float value)
		{
			value--;
			end -= start;
			return end * Mathf.Sqrt (1 - value * value) + start;
		}
		//金币动画效果---------------------------------------------------
		private int perCoin = 5;
		private int coinMoney = 200;
		/// <summary>
		/// Splits the reward into piles of perCoin * coinMoney = 1000, rounding up, with at least
		/// one pile. Example: 2500 gives CoinLast 500 and CoinCount 3.
		/// </summary>
		private void HandleCoin ()
		{
			int onceConis = perCoin * coinMoney;
			CoinLast = GetReward % (onceConis);
			CoinCount = GetReward / (onceConis);
			if (CoinLast != 0) {
				CoinCount++;
			}
			if (CoinCount < 1) {
				CoinCount = 1;
			}

			HNLogger.Log ("金币堆数：" + CoinCount, null, null);
			HNLogger.Log ("最后一堆金币个数:" + CoinLast, null, null);
			ShowCion ();
		}
		/// <summary>
		/// Spawns one pile per call and reschedules itself every second until CoinCount is 0. Full
		/// piles have 5 coins, and a last pile with a remainder has ceil(CoinLast / 200), so 2500
		/// gives 5, 5 and 3 coins.
		/// </summary>
		private void ShowCion ()
		{
			int onceCoinNum = perCoin;//5
			if (CoinCount == 0) {
				return;
			}
			if (CoinCount == 1) {
				if (CoinLast == 0) {
					onceCoinNum = perCoin;
				} else {
					onceCoinNum = CoinLast / coinMoney;
					int temp = CoinLast % coinMoney;
					if (temp != 0) {
						onceCoinNum++;
					}
				}
			}
			
			float tY = Random.Range(50.0f, 100.0f);
			Transform tCoinSprite = PersonInfoWindow.Instance.GoldNumText.rectTransform;
			
			HNLogger.Log ("显示一堆金币:" + onceCoinNum, null, null);
			for (int i = 0; i < onceCoinNum; i++) {
				var go = new GameObject();
				go.transform.parent=this.transform;
				float tx;
				// The first coins alternate around x = -50 in 60-unit steps: -50, -110, 10, -170,
				// 70.
				if(i<=7)
				{
					
					if(i%2!=0)
					{
						tx=-50-((i+1)/2)*60;
						
					}
					else
					{
						tx=-50+((i+1)/2)*60;
					}
					
				}
				else
				{
					 tx = Random.Range(-280,180);
				}
				//图片的原始位置
				go.transform.localPosition = new Vector3(tx, -220, 0);
				//父节点赋值
				go.transform.SetParent(tCoinSprite);
				// SetParent kept the world position, so the coin starts where it was placed under
				// this window, but its local coordinates are now relative to the gold label.
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = "Ani_Coin" + i;
				var uiComponent = go.AddComponent<UIDepth>();
				uiComponent.order = 100;//设置排名
				var img = go.AddComponent<Image>();
				img.sprite = CoinSprite;
				img.SetNativeSize();
				var rect = img.rectTransform;
				
				CoinList.Add(rect);
				
				Vector3 vv1 = rect.localPosition;
				Vector3 vv3 = new Vector3(0, tY, 0);
				Vector3 vv1s1 = vv1 - vv3;
				
				// Each coin drops by tY, pauses, drops another tY, pauses, then flies to (0, 10)
				// on the gold label while shrinking. The scale tween is inserted at 1 + 1 + 1.25 =
				// 3.25 s, exactly when move3 starts, and the whole sequence lasts 5.25 s.
				Sequence mySequence = DOTween.Sequence();
				Tweener move1 = rect.DOLocalMove(vv1s1, 1f, false).SetEase(Ease.OutBounce);
				vv3 = new Vector3(0, tY * 2.0f, 0);
				Vector3 vv1s2 = vv1 - vv3;
				Tweener move2 = rect.DOLocalMove(vv1s2, 1f, false).SetEase(Ease.OutBounce);
				Tweener move3 = rect.DOLocalMove(new Vector3(0, 10f, 0), 1f, false);
				Tweener scale = rect.DOScale(Vector3.zero, 1.0f);
				mySequence.AppendInterval(0.5f);//间隔函数
				mySequence.Append(move1);
				mySequence.AppendInterval(0.25f);
				mySequence.Append(move2);
				mySequence.AppendInterval(0.5f);
				mySequence.Append(move3);
				mySequence.Insert(move1.Duration(true) + move2.Duration(true) + 1.25f, scale);
				mySequence.AppendInterval(1.0f);
				mySequence.OnComplete(DestoryCoin);//这个协同动画执行完毕后执行的功能
				countTweenNum++;
			}
			
			CoinCount--;
			//音效
			HNSingleton<HNAudioResource>.Instance.Play("coin");
			Invoke("ShowCion", 1f);
		}
		/// <summary>
		/// A new pile is added every second while each sequence runs 5.25 s, so the counter reaches
		/// zero only after the last pile. TweenOver then limits OnComplete to a single call.
		/// </summary>
		private void DestoryCoin ()
		{
			countTweenNum--;
			if (countTweenNum <= 0) {
				if (TweenOver) {
					return;
				}
				TweenOver = false;//当金币动画执行完毕后的一个参数
				OnComplete ();
				TweenOver = true;//当执行完毕后的结果，给其加上true
			}
		}
		/// <summary>
		/// Adds the reward to the stored user money only after server success, and zeroes GetReward
		/// so a later close or completion cannot add it twice.
		/// </summary>
		private void UpdateMoney ()
		{
			if (!isSuccess) {
				return;
			}
			GameController.Instance.UserContent.Detail.Money += GetReward;
			GetReward = 0;
			if (PersonInfoWindow.Instance != null) {
				PersonInfoWindow.Instance.UpdateMoneyShow ();
			}
		}
		
		private void OnComplete ()
		{
			// Unity reports a destroyed component as null, so a coin tween that finishes after the
			// window was closed stops here.
			if (this == null) {
				return;
			}
			HNLogger.Log ("Step0", null, null);
			HNLogger.Log ("UserInfo" + GameController.Instance.UserContent.Detail, null, null);
			UpdateMoney ();
			HNLogger.Log ("Step2", null, null);
			// Coins live under the gold label, not this object, so destroying the window alone
			// would leave them behind.
			for (int i = 0; i < CoinList.Count; i++) {
				if (CoinList [i] != null) {
					Destroy (CoinList [i].gameObject);
				}
			}
			HNLogger.Log ("Step3", null, null);
			HNBehaviourSingleton<HNAudioManager>.Instance.StopMusic ("coin");
			Destroy (gameObject);
		}
		
		//处理服务器消息的事件
		private void HandlerSignEvent (IEvent evt)
		{
			// On success (iRs 1) the reward becomes creditable, a message and sound play, and the
			// coin animation starts a second later. Otherwise only a failure message shows and the
			// reward is never credited.
			HNHallSignResultEvent res = evt as HNHallSignResultEvent;
			
			if (res.iRs == 1) {
				isSuccess = true;
				string message = string.Format ("恭喜您中了{0}游戏币", GetReward);
				PopMessageView.Instance.ShowPopMessage (message, 10);
				HNSingleton<HNAudioResource>.Instance.Play ("win");
				Invoke ("HandleCoin", 1f);
			} else {
				PopMessageView.Instance.ShowPopMessage ("抽奖失败", 5);
			}
			
		}
	}
}
