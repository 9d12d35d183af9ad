/*
 * Spawns a fish prefab for a server-sent trace, waits a delay that depends on the formation, then
 * moves it along a named iTween path until the path ends, when it shrinks and destroys itself.
 * GetInstance loads the prefab and hands off to Init or InitNew, which choose a delay (and
 * sometimes a lane) from fishArray and start a SetFishPath or SetNewFishPath coroutine. Those
 * coroutines build the path, place the fish and its sibling "colider" at the start, and start a
 * tween that Update pauses or resumes each frame from isCanMove. The static counters fishQueNumber
 * and fishArrayQueDic are shared by all fish: spawn code increments them to space out formations,
 * and the path coroutines decrement some of them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


namespace Fisherman3D
{
	public class Fish : MonoBehaviour {
		public Transform body;
		public int fishId = 0;
		public int kind;
		public int ex_kind;
		public int soundId;
		public int effectId;
		public int lockFishSize = 40;//锁定半径
		public double speed = 20;
		public float bodySize =0.5f;
		/// <summary>
		/// Tween parameters built by the path coroutines and kept so AddSpeed can restart the same
		/// path at a new speed; null until a path coroutine has run.
		/// </summary>
		protected Hashtable args;
		public Hashtable tmpargs;//中止时临时保存参数
		/// <summary>
		/// Read every frame by Update to pause or resume the tween; set true once the path starts
		/// and cleared for eight seconds by DoStopMove.
		/// </summary>
		protected bool isCanMove;
		protected Animator animator;//动画播放
		[HideInInspector]
		public CapsuleCollider trigger;	//用于碰撞检测
		[HideInInspector]
		public bool canLock = true;//是否能被锁定

		/// <summary>
		/// Shared by every fish: incremented for formations 3, 4 and 5 and decremented for
		/// formations 1 and 4, so each new fish in a formation gets a later delay or another lane.
		/// </summary>
		public static int fishQueNumber = 0;
		/// <summary>
		/// Per-kind counters shared by all fish for formations 2 and 5; the count times a fixed
		/// step gives the spawn delay.
		/// </summary>
		public static Dictionary<int, int> fishArrayQueDic = new Dictionary<int, int>();
		/// <summary>
		/// Thresholds for formation 3, refilled in every Awake as 1, 2, 3, 5, 8, 13, 21, 34, 55,
		/// 89, each entry after the second being the sum of the two before it.
		/// </summary>
		public static int[] Array3 = new int[10];
		bool dead;
		int abc =1;

		void Awake(){
			body = transform.Find( "obj" );
			animator = transform.GetComponentInChildren<Animator>();
			for (int i = 0; i < Array3.Length; i++)
            {
                if (i <= 1)
                {
                    Array3[i] = i + 1;
                }
                else
                {
                    Array3[i] = Array3[i - 1] + Array3[i - 2];
                }
            }
		}
		/// <summary>
		/// Formation-line variant: loads the prefab for the trace's kind, capped at 19 for the
		/// prefab name only, parks the root at local (1000,1000,0) until the path coroutine places
		/// it, wires the trigger and calls InitNew. The Fish component sits on the child "fish",
		/// not on the loaded root.
		/// </summary>
		public static Fish GetInstance(FishTrace trace, int lineNo, int lineIndex) {
			int fishKind = trace.fish_kind;
			if (fishKind > 19) {
				fishKind = 19;	// 超过19为誓神鱼
			}
			Transform t = ResourcesLoader.instance.Load( "Fish/fish-" + fishKind,GameScene.instance.fishList).transform;
			
			if ( t == null ) {
				return null;
			}
			t.gameObject.SetActive (true);
			t.localPosition = new Vector3(1000,1000, 0);
			
			Transform obj = t.Find( "fish" );
			Fish fish = obj.GetComponent<Fish>();
			
			// Uses the separate "colider" child when the prefab has one; otherwise the first
			// CapsuleCollider under the fish itself.
			if (t.Find ("colider") == null) {
				fish.trigger = fish.transform.GetComponentInChildren<CapsuleCollider>();
			}
			else {
				fish.trigger = t.Find ("colider").GetComponent<CapsuleCollider>();
			}
			fish.trigger.height = 4000;
            fish.InitNew(trace, lineNo, lineIndex);
			return fish;
		}
        void InitNew(FishTrace trace, int lineNo, int lineIndex)
        {
            fishId = trace.fish_id;
            kind = trace.fish_kind;
            // Kinds outside the speed table fall back to entry 19, the same cap GetInstance uses
            // for the prefab name.
            if (kind < 0 || kind > GameManager.fishSpeedConfig.Length - 1)
            {
                Debug.LogError("fishKind超标：" + kind);
                speed = GameManager.fishSpeedConfig[19];
            }
            else
            {
                speed = GameManager.fishSpeedConfig[kind];
            }
            float animatorLength = 0;
            // Spacing between fish on one line is the FishData value for this kind divided by
            // speed×2.2; GetValue also fills animatorLength, later used as the vertical lane
            // offset. For example a value of 44 at speed 20 gives 1 s per fish.
            float delayTime = FishData.GetValue(kind, ref animatorLength) / ((float)speed * 2.2f);

            if (trace.fishArray == 1)
            {
                if (lineNo == 1)
                {
                    StartCoroutine(SetNewFishPath(trace, lineNo, lineIndex * delayTime, animatorLength));
                }
                else
                {
                    StartCoroutine(SetNewFishPath(trace, lineNo, (lineIndex + 1)*delayTime, animatorLength));
                }
            }
            else if (trace.fishArray == 2)
            {
                if (fishArrayQueDic.ContainsKey(kind))
                {
                    fishArrayQueDic[kind]++;
                }
                else
                {
                    // The first fish of a kind starts at 11×(kind%3)+1, so kinds 0, 1 and 2 begin
                    // at 1, 12 and 23; kind 4 waits 12×1.1 = 13.2 s, and each further fish of that
                    // kind waits 1.1 s more.
                    fishArrayQueDic.Add(kind, 11 * (kind % 3) + 1);
                }
                StartCoroutine(SetFishPath(trace, fishArrayQueDic[kind] * 1.1f));
            }
            else if (trace.fishArray == 3)
            {
                fishQueNumber++;
                float delayTime3 = 0;
                int xCount3 = 0;
                // xCount3 becomes the number of leading Array3 entries that fishQueNumber reaches,
                // stopping at the first larger one and checking at most nine. For fishQueNumber 4
                // the entries 1, 2 and 3 pass and 5 fails, so xCount3 is 3 and the delay is 1.8 s
                // plus a random 0 to 0.8 s.
                for (int i = 0; i < Array3.Length - 1; i++)
                {
                    if (fishQueNumber >= Array3[xCount3])
                    {
                        xCount3++;
                    }
                    else
                    {
                        break;
                    }
                }

                //计算段位时间
                if (fishQueNumber >= 45)
                {
                    // From the 45th queued fish on, the delay is 4 to 9 s chosen by kind instead
                    // of the Array3 band.
                    delayTime3 = 4 + trace.fish_kind % 6;
                }
                else
                {
                    delayTime3 = xCount3 * 0.6f;//第一个0.6秒，第二个1.2秒，第三个1.8，第四个2.4,第五个3
                }

                //同个队列随机时间
                float xTime3 = UnityEngine.Random.Range(0f, 0.8f);
                StartCoroutine(SetFishPath(trace, (float)delayTime3 + xTime3));
            }
            else if (trace.fishArray == 4)
            {
                fishQueNumber++;
                // Integer division pairs the fish: numbers 2 and 3 both wait 0.6 s, and the parity
                // selects path50_3 for even and path50_4 for odd.
                StartCoroutine(SetFishPath(trace, fishQueNumber / 2 * 0.6f, fishQueNumber % 2));
            }
            else if (trace.fishArray == 5)
            {
                if (fishArrayQueDic.ContainsKey(kind))
                {
                    fishArrayQueDic[kind]++;
                }
                else
                {
                    fishArrayQueDic.Add(kind, 0);
                }
                fishQueNumber++;
                // The delay grows by 1.25 s per fish of the same kind, starting at 0; the lane is
                // (fishQueNumber-1)/10, so fish 1 to 10 take lane 0 and fish 11 to 20 take lane 1.
                StartCoroutine(SetFishPath(trace, fishArrayQueDic[kind] * 1.25f, (fishQueNumber - 1) / 10));
            }
            else
            {
                StartCoroutine(SetFishPath(trace, 0));
            }
        }
        IEnumerator SetNewFishPath(FishTrace trace, int lineNo, float delayTime, float offset)
        {
            animator.enabled = false;
            yield return new WaitForSeconds(delayTime);
            animator.enabled = true;
            if (trace.fishArray == 1 && fishQueNumber > 0)
            {
                fishQueNumber--;
            }
            int iTraceID = trace.TraceID;
            float offSetY = 0;
            if (lineNo == 0)
            {
                offSetY = offset;
            }else if (lineNo == 2)
            {
                offSetY = -offset;
            }

            Vector3[] path = iTweenPath.GetPath("path" + iTraceID);

            for (int i = 0; i < path.Length; i++)
            {
                path[i].y = path[i].y + offSetY;
            }

            // The collision object is a sibling under the same root, so it is moved to the start
            // together with the fish.
            transform.position = path[0];
            transform.parent.Find("colider").position = path[0];

            args = new Hashtable();
            args.Add("path", path);
            args.Add("easeType", iTween.EaseType.linear);
            args.Add("speed", speed * 1.8f);
            args.Add("movetopath", true);
            args.Add("orienttopath", true);
            args.Add("oncomplete", "ItweenAnimationEnd");
            isCanMove = true;

            iTween.MoveTo(gameObject, args);
            // The tween starts paused; Update resumes it on the next frame if isCanMove is true,
            // so a fish whose path starts during a DoStopMove freeze stays frozen.
            iTween.Pause(gameObject, true);
        }

        public static Fish GetInstance(FishTrace trace) {
			int fishKind = trace.fish_kind;
			if (fishKind > 19) {
				fishKind = 19;	// 超过19为誓神鱼
			}
			Transform t = ResourcesLoader.instance.Load( "Fish/fish-" + fishKind,GameScene.instance.fishList).transform;
				
			if ( t == null ) {	
				return null;
			}
			t.gameObject.SetActive (true);
			t.localPosition = new Vector3(1000,1000, 0);
			
			Transform obj = t.Find( "fish" );
			Fish fish = obj.GetComponent<Fish>();

			if (t.Find ("colider") == null) {
				fish.trigger = fish.transform.GetComponentInChildren<CapsuleCollider>();
			}
			else {
				fish.trigger = t.Find ("colider").GetComponent<CapsuleCollider>();
			}
			fish.trigger.height = 4000;
			
			fish.Init(trace);
			return fish;
		}
		/// <summary>
		/// Spawn setup for the single-argument GetInstance: same speed lookup as InitNew, but here
		/// formation 1 spaces fish by the shared counter at 0.2 s each instead of per line.
		/// </summary>
		void Init(FishTrace trace) {
			fishId = trace.fish_id;
			kind = trace.fish_kind;
			if (kind < 0 || kind > GameManager.fishSpeedConfig.Length - 1)
			{
				speed = GameManager.fishSpeedConfig[19];
			}
			else
			{
				speed = GameManager.fishSpeedConfig[kind];
			}
			if (trace.fishArray == 1)
			{
				fishQueNumber++;
				StartCoroutine(SetFishPath(trace, fishQueNumber * 0.2f));
			}
			else if (trace.fishArray == 2)
			{
				if (fishArrayQueDic.ContainsKey(kind))
				{
					fishArrayQueDic[kind]++;
				}
				else
				{
					fishArrayQueDic.Add(kind, 11 * (kind % 3) + 1);
				}
				StartCoroutine(SetFishPath(trace, fishArrayQueDic[kind] * 1.1f));
			}
			else if (trace.fishArray == 3)
			{
				fishQueNumber++;
				float delayTime = 0;
				int xCount = 0;
				for (int i = 0; i < Array3.Length-1; i++)
				{
					if (fishQueNumber >= Array3[xCount])
					{
						xCount++;
					}
					else
					{
						break;
					}
                }

				//计算段位时间
				if (fishQueNumber >= 45)
				{
					delayTime = 4 + trace.fish_kind % 6;
                }
				else
				{
					delayTime = xCount * 0.6f;//第一个0.6秒，第二个1.2秒，第三个1.8，第四个2.4,第五个3
				}

				//同个队列随机时间
				float xTime = UnityEngine.Random.Range(0f, 0.8f);
				StartCoroutine(SetFishPath(trace, (float)delayTime+ xTime));
			}
			else if (trace.fishArray == 4)
			{
				fishQueNumber++;
				StartCoroutine(SetFishPath(trace, fishQueNumber / 2 * 0.6f,fishQueNumber%2));
			}
			else if(trace.fishArray == 5)
			{
				if (fishArrayQueDic.ContainsKey(kind))
				{
					fishArrayQueDic[kind]++;
				}
				else
				{
					fishArrayQueDic.Add(kind, 0);
				}
				fishQueNumber++;
				StartCoroutine(SetFishPath(trace, fishArrayQueDic[kind] * 1.25f, (fishQueNumber - 1) / 10));
			}
			else
			{
				StartCoroutine(SetFishPath(trace, 0));
			}
		}

		/// <summary>
		/// After the wait, releases the counters this fish held for formations 1, 2 and 4, then
		/// chooses the path: the trace's own path, with negative IDs mapped to path0, unless the
		/// formation names a fixed path50_ layout.
		/// </summary>
		IEnumerator SetFishPath(FishTrace trace,float s) {
			//防止同一时刻出现的鱼会大量重叠，设置鱼延迟出现，会周期性重叠
			yield return new WaitForSeconds(s);
			if (trace.fishArray == 1 && fishQueNumber > 0)
			{
				fishQueNumber--;
			}

			if (trace.fishArray == 2 && fishArrayQueDic.ContainsKey(trace.fish_kind) && fishArrayQueDic[trace.fish_kind] > 0)
			{
				fishArrayQueDic[trace.fish_kind]--;
			}

			if (trace.fishArray == 4 && fishQueNumber > 0)
			{
				fishQueNumber--;
			}
			int iTraceID = trace.TraceID;

			if (iTraceID < 0 )
			{
				iTraceID = 0;
			}
			Vector3[] path = iTweenPath.GetPath("path" + iTraceID);
			if (path == null)
			{
				Debug.LogError("未找到路径：" + iTraceID + ",鱼ID:" + trace.fish_kind);
			}
			if (trace.fishArray == 2)
			{
				if (trace.fish_kind<12)
				{
					path = iTweenPath.GetPath("path50_" + 0);
				}
				else
				{
					path = iTweenPath.GetPath("path50_1");
				}
			}
			if (trace.fishArray == 3)
			{
				path = iTweenPath.GetPath("path50_2");
				for (int i = 0; i < path.Length; i++)
				{
					// Unity's integer Random.Range excludes the maximum, so each point moves by -1
					// or 0 on x and y.
					path[i] += new Vector3(UnityEngine.Random.Range(-1, 1), UnityEngine.Random.Range(-1, 1));
				}
			}
			if (trace.fishArray == 4)
			{
				// Parity is read from the shared counter after the decrement above, not from this
				// fish's own spawn number.
				if (fishQueNumber % 2 == 0)
				{
					path = iTweenPath.GetPath("path50_" + 3);
				}
				else
				{
					path = iTweenPath.GetPath("path50_" + 4);
				}
			}
            transform.position = path[0];
			transform.parent.Find ("colider").position = path[0];

			args = new Hashtable ();
			args.Add("path", path);
			args.Add("easeType", iTween.EaseType.linear);
			args.Add("speed", speed * 1.8f);
			args.Add("movetopath", true);
			args.Add("orienttopath", true);
			args.Add("oncomplete", "ItweenAnimationEnd");
			isCanMove = true;
			iTween.MoveTo (gameObject, args);
			iTween.Pause (gameObject, true);
		}
		/// <summary>
		/// Lane variant for formations 4 and 5: pathId selects the path or the vertical lane, and
		/// the tween uses a fixed speed of 2 instead of the kind's speed.
		/// </summary>
		IEnumerator SetFishPath(FishTrace trace, float s, int pathId)
		{
			yield return new WaitForSeconds(s);
			int iTraceID = trace.TraceID;
			if (iTraceID < 0)
			{
				iTraceID = 0;
			}
			Vector3[] path = iTweenPath.GetPath("path" + iTraceID);
			if (trace.fishArray == 4)
			{
				if (pathId == 0)
				{
					path = iTweenPath.GetPath("path" + 50 + "_" + 3);
				}
				else
				{
					path = iTweenPath.GetPath("path" + 50 + "_" + 4);
				}
			}

			if (trace.fishArray == 5)//在中点交错航行
			{
				float midPath = 1.5f;
				path = iTweenPath.GetPath("path" + 50 + "_" + 5);
				// Lanes are centred on 1.5, so pathId 0, 1, 2 and 3 shift the path by -3.6, -1.2,
				// 1.2 and 3.6 units.
				float xFloat = (pathId - midPath) * 2.4F;
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += new Vector3(0, xFloat);
				}

				// Odd lanes run the path in reverse so neighbouring lanes cross in the middle;
				// swapping only up to Length/2 leaves the middle point of an odd-length path in
				// place.
				if (pathId % 2 != 0)
				{
					//创建交错鱼求
					for (int i = 0; i < path.Length/2; i++)
					{
						// 0<=>10 //1<=>9 //2<=>8 //3<=>7 //4<=>6
						Vector3 temp = path[i];
						path[i] = path[path.Length - 1 - i];
						path[path.Length - 1 - i] = temp;
					}
				}
			}

            transform.position = path[0];
            transform.parent.Find("colider").position = path[0];

            args = new Hashtable();
			args.Add("path", path);
			args.Add("easeType", iTween.EaseType.linear);
			args.Add("speed", 2);
			args.Add("movetopath", true);
			args.Add("orienttopath", true);
			args.Add("oncomplete", "ItweenAnimationEnd");
			isCanMove = true;
			iTween.MoveTo(gameObject, args);
			iTween.Pause(gameObject, true);

		}
		/// <summary>
		/// Pause or resume is called on every frame, so any tween that was started or restarted
		/// follows isCanMove within one frame.
		/// </summary>
		void Update () {
			if ( isCanMove == false ) {
				iTween.Pause( gameObject, true );			
			}
			else{
				iTween.Resume( gameObject, true );					
			}
		}
		public Vector3 scencePostion {
			get {
				return transform.position;
			}
		}
		
		public Vector3 uiPostion {
			get {
				// Projects the world position to the screen with the main camera, then back into
				// world space through the UI camera, giving a point over the fish on the UI layer.
				Vector3 sPos = Camera.main.WorldToScreenPoint(transform.position);
				Vector3 uiPos = UIBase.instance.uiCamera.ScreenToWorldPoint(sPos);
				return uiPos;
			}
		}

      
        public void BeginMove() {
		}

		/// <summary>
		/// Each call starts its own eight-second timer, and the first timer to finish sets
		/// isCanMove back to true.
		/// </summary>
		public void StopMove() {
			//停止八秒
			this.StartCoroutine ("DoStopMove");
		}
		
		IEnumerator DoStopMove() {
			isCanMove = false;			
			
			yield return new WaitForSeconds(8);
			
			isCanMove = true;
		}
		
		/// <summary>
		/// Restarts MoveTo with the stored args at 20× the base speed; does nothing before a path
		/// coroutine has filled args.
		/// </summary>
		public void AddSpeed() {
			if (args == null) {
				return;	
			}
			args["speed"] = speed * 20;
			iTween.MoveTo (gameObject, args);
		}

		/// <summary>
		/// Called by name through the tween's oncomplete when the fish reaches the end of its path.
		/// </summary>
		void ItweenAnimationEnd() {
			KillFish();
		}
		/// <summary>
		/// Only sends a catch request carrying the bullet, its multiple and the seat; this method
		/// does not remove the fish.
		/// </summary>
		public void HitFish(Bullect bul , short seat) {
			CMD_C_CatchFish cmd = new CMD_C_CatchFish();
			cmd.bIsCatch = 1;
			cmd.bullet_id = bul.bid;
			cmd.bullet_kind = bul.m_bulKind;
			cmd.bullet_mulriple = bul.gun.plat.bullet_mulriple;
			cmd.chair_id = seat;
			cmd.fish_id = fishId;
			GameLogicTable.Instance.CatchFishReq(cmd);
		}
		/// <summary>
		/// Unregisters from FishManager at once, then shrinks the fish to zero over 0.4 s with
		/// DOTween before destroying it.
		/// </summary>
		public void KillFish() {
			dead = true;
			FishManager.instance.RemoveFish(this);

			transform.DOScale(Vector3.zero, 0.4f).OnComplete(DestoryObj);
		}

        /// <summary>
        /// Destroys the loaded root, which takes the fish and its "colider" sibling with it.
        /// </summary>
        private void DestoryObj()
        {
            Destroy(transform.parent.gameObject);
        }
	}
}
