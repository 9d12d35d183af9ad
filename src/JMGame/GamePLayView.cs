/*
 * Drives the 8x8 jewel board of one round: a stand-by animation, the board falling in, each
 * removal round, the refill of gaps, then either the win or another cascade. All board data is
 * read from the shared GameConfig singleton, which is filled before ContentToView_GamePlay is
 * raised. State 1 runs BeginToStart, ShowGame and ShowRemoveItem, and state 2 runs JewwlsDropFuc
 * and SetMoveItem. Cells are [row, column] in the image arrays and row*8+column in GameConfig's
 * flat arrays. Effects, drop images and score labels are pooled under parent transforms and copied
 * from each parent's first child when more are needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using Spine;

//---------------------------------------------------------------
//	  // 用于视图   
//	  // 只做基本数据操作，不存放用户数据   
//---------------------------------------------------------------
namespace JMGame{
  public class GamePLayView : ViewBase
	{
		#region Define
		/*************************基础操作**************************/
		private GameObject GamePlayGO;
		private GameObject StandByGO;

		/// <summary>
		/// Per-column template, the first child of that column's drop container.
		/// </summary>
		private GameObject[] DropImage= new GameObject[8];
		 private Transform[] DropList = new Transform[8];
		 private Transform[] IconList= new Transform[8];
		private GameObject BaozhaSmall;
		private GameObject BaozhaBig;
		private GameObject Score;
		private Transform ScoreList;
		/// <summary>
		/// Board images as [row, column]; a disabled image marks an empty cell for JewwlsDropFuc
		/// and SetMoveItem.
		/// </summary>
		private Image[,] ImageJewelIcons = new Image[8,8];
		/// <summary>
		/// Per-cell highlight shown while a removal round is announced.
		/// </summary>
		private Image[,] ImageWinIcons = new Image[8,8];
		private Transform BaozhaBigParent;
		private Transform BaozhaSmallParent;
		#endregion

		#region MB_Actions
		/*************************系统自带函数************************/
		protected override void BindGameObject ()
		{
			GamePlayGO= transform.FindChild ("Mask/Play").gameObject;
			StandByGO = transform.FindChild ("StandBy").gameObject;

			ScoreList = Bind<Transform> (transform.FindChild ("ScoreList"));
			Score = ScoreList.GetChild (0).gameObject;

			BaozhaSmallParent = Bind<Transform> (transform.FindChild ("Mask/Play/BaoZhaSmall"));
			BaozhaBigParent = Bind<Transform> (transform.FindChild ("Mask/Play/BaoZhaBig"));
			for (int i = 0; i < DropList.Length; i++) {
				DropList [i] = Bind<Transform> (transform.FindChild ("Mask/Play/DropList/List" + i));
				DropImage [i] = DropList [i].GetChild (0).gameObject;
			}
			BaozhaBig = BaozhaBigParent.GetChild (0).gameObject;
			BaozhaSmall = BaozhaSmallParent.GetChild (0).gameObject;

			Transform IconsParent=Bind<Transform>(transform.FindChild ("Mask/Play/JewelIcons"));
			Transform WinIconsParent=Bind<Transform>(transform.FindChild ("Mask/Play/WinIcons")); 

			for (int i = 0; i < ImageJewelIcons.GetLength (0); i++) {
				IconList[i]=IconsParent.FindChild ("line"+i);
				for (int j = 0; j < ImageJewelIcons.GetLength (1); j++) {
					// Row i, column j sits under container line j, so each container, and each
					// IconList entry, is one column.
					ImageJewelIcons [i, j] = Bind<Image> (IconsParent.FindChild ("line" + j + "/Image" + i.ToString () + j.ToString ()));
					ImageWinIcons [i, j] = Bind <Image>(WinIconsParent.FindChild ("Image" + i.ToString () + j.ToString ()));
				}
			}

		}
		protected override void Init ()
		{
			AddListener ();
		}
		protected override void EventBind ()
		{
			base.EventBind ();
		}
		protected override void EventRemove ()
		{
			base.EventRemove ();
		}

		private void AddListener(){
			AddEventListener (GameEventID.ContentToView_GamePlay, ContentToViewGamePlayReultFuc);

		}
		private void RemoveListener(){
			RemoveEventListener (GameEventID.ContentToView_GamePlay, ContentToViewGamePlayReultFuc);
		}
		private void ContentToViewGamePlayReultFuc(EventHandleModel.IEvent evt){
			ContentToViewGamePlayResult data = evt as ContentToViewGamePlayResult;
			// Only states 1 and 2 act; the handler reads nothing from the event itself.
			if (Tools.HNSingleton<GameConfig>.Instance.iGameState == 1) {
				StartCoroutine(BeginToStart());
			} else if(Tools.HNSingleton<GameConfig>.Instance.iGameState==2){
				JewwlsDropFuc ();
			}
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			RemoveListener ();
			StopAllCoroutines ();
		}
		protected override void OnEnable ()
		{
			base.OnEnable ();
		}
		protected override void OnDisable ()
		{
			base.OnDisable ();
		}
		#endregion
		#region Other_Functions
		/// <summary>
		/// Hides the board and loops the stand-by animation; used at Start and when a result has no
		/// removal rounds outside auto mode.
		/// </summary>
		public void ShowStandBy(){
			GamePlayGO.SetActive (false);
			StandByGO.SetActive (true);
			SkeletonGraphic skeletonPaopao = Bind<SkeletonGraphic> (StandByGO.transform.FindChild("Paopao"));
			Spine.AnimationState animState = skeletonPaopao.AnimationState;
			animState.SetAnimation (0, "standby", true);
		}
		/// <summary>
		/// The one-second wait is fixed, not tied to the out animation's length.
		/// </summary>
		IEnumerator BeginToStart(){
			LocalResourcesManager.Instance.PlayPaopaoAudio ();
			SkeletonGraphic skeletonPaopao = Bind<SkeletonGraphic> (StandByGO.transform.FindChild("Paopao"));
			Spine.AnimationState animState = skeletonPaopao.AnimationState;
			animState.SetAnimation (0, "out", false);
			yield return new WaitForSeconds (1.0f);
			ShowGame ();
		}
		void ShowGame(){
			RewardPanelView rewardView = JMGameController.Instance.GetViewPage (PageEnum.RewardPanelView) as RewardPanelView;
			rewardView.ClearAwardItem ();
			Debug.Log ("游戏开始了！");
			InitJewels ();
			StandByGO.SetActive (false);
			// Columns are lifted 900 units; the tweens below move them to local Y 0 rather than
			// back by 900.
			for (int i = 0; i < IconList.Length; i++) {
				IconList[i].localPosition+=new Vector3(0.0f,900.0f,0.0f);
			}
			GamePlayGO.SetActive (true);
			LocalResourcesManager.Instance.PlayFallAudio ();
			// Column c starts after c*0.05 s and runs 0.25 s, so column 7 ends last at 0.6 s; only
			// its completion starts ShowRemoveItem.
			for (int i = 0; i < IconList.Length; i++) {
				if (i == IconList.Length - 1) {
					IconList[i].DOLocalMoveY (0.0f, 0.25f).SetDelay(i*0.05f).SetEase (Ease.OutQuint).OnComplete (delegate {
						StartCoroutine("ShowRemoveItem");
						return;
					});
				} else {
					IconList[i].DOLocalMoveY (0.0f, 0.25f).SetEase (Ease.OutQuint).SetDelay(i*0.05f);
				}
			}
		}
		void InitJewels(){
			for (int i = 0; i < ImageJewelIcons.GetLength (0); i++) {
				for (int j = 0; j < ImageJewelIcons.GetLength (1); j++) {
					try{
						// Row 2, column 3 reads flat entry 19, whose type value picks the sprite.
						int index=Tools.HNSingleton<GameConfig>.Instance.nJewelsType[i*8+j];
						ImageJewelIcons [i, j].sprite = LocalResourcesManager.Instance.JewelsType[index];
						ImageJewelIcons [i, j].enabled=true;
					}catch (IndexOutOfRangeException){
						Debug.Log ("数组越界！！！");
					}
				}
			}

			// Hides all drop images, templates included, left from the last refill.
			for (int i = 0; i < DropList.Length; i++) {
				Transform listParent=DropList [i];
				int count=listParent.childCount;
				for (int j = 0; j < count; j++) {
					listParent.GetChild (j).gameObject.SetActive (false);
				}
			}

		}
		/// <summary>
		/// Runs removal rounds 1 to RemoveIndex in order, then calls RequestGameBegin with Notes.
		/// </summary>
		IEnumerator ShowRemoveItem(){
			yield return new WaitForSeconds (0.5f);
			JewelsMazeContent jmContent = JMGameController.Instance.GetContentPage (ContentEnum.JewelsMazeContent) as JewelsMazeContent;

			int Index = Tools.HNSingleton<GameConfig>.Instance.RemoveIndex;
			// No rounds: auto mode requests again at once; otherwise the view returns to stand-by
			// and GameState is set to 2 with ChangeState cleared.
			if (Index < 1) {
				if (Tools.HNSingleton<GameConfig>.Instance.IsAuto) {
					jmContent.RequestGameBegin(Tools.HNSingleton<GameConfig>.Instance.Notes);
				} else {
					ShowStandBy ();
					Tools.HNSingleton<GameConfig>.Instance.GameState = 2;
					Tools.HNSingleton<GameConfig>.Instance.ChangeState = false;
				}
				yield break;
			}

			Dictionary<int,List<int>> removeDic=new Dictionary<int, List<int>>();


			for(int i=1;i<=Index;i++){


				byte[] nJewelsRemovePos = Tools.HNSingleton<GameConfig>.Instance.nJewelsRemovePos;
				List<int> removeList=new List<int>();
				for (int j = 0; j < nJewelsRemovePos.Length; j++) {

					// Cells tagged with round i are collected; j = 19 gives row 2, column 3.
					if (nJewelsRemovePos [j] == i) {
						removeList.Add (j);
						int x = j / 8;
						int y = j % 8;
						ImageWinIcons [x, y].enabled = true;
					}
				}
				LocalResourcesManager.Instance.PlayShowRemoveAudio ();
				// Each round waits here 0.3 s with its overlays shown, so rounds play one after
				// another; RemoveJewels is skipped for an empty round since it reads
				// removeList[0].
				yield return new WaitForSeconds (0.3f);
				int listLength=removeList.Count;
				if (listLength > 0) {
					RemoveJewels (i, listLength, removeList);
				}

			}
			jmContent.RequestGameBegin(Tools.HNSingleton<GameConfig>.Instance.Notes);
		}
		/// <summary>
		/// index is the round number, used for nWinMoney and the score label; count equals
		/// removeList.Count.
		/// </summary>
		void RemoveJewels(int index, int count, List<int> removeList){
			for (int i = 0; i < count; i++) {
				int indexX = removeList [i] / 8;
				int indexY = removeList [i] % 8;
				ImageJewelIcons [indexX, indexY].enabled = false;
				ImageWinIcons [indexX, indexY].enabled = false;
				// Sound size follows the round's cell count: under 5 small, 5 or 6 middle, 7 or
				// more big, played once per cell.
				if(count<5){
					LocalResourcesManager.Instance.PlayRemoveSmallAudio();
				}else if(count>=5&&count<7){
					LocalResourcesManager.Instance.PlayRemoveMiddleAudio();
				}else{
					LocalResourcesManager.Instance.PlayRemoveBigAudio();
				}

				// Under 5 cells uses the small effect pool, else the big one. Idle effects sit at
				// the end of the sibling list and busy ones at the front; only the child at
				// childCount-1-i is tried, and if it is missing or active a new template copy
				// joins the pool.
				if (count < 5) {
					if (i <= BaozhaSmallParent.childCount - 1 && !BaozhaSmallParent.GetChild (BaozhaSmallParent.childCount - 1 - i).gameObject.activeSelf) {
						Transform temp = BaozhaSmallParent.GetChild (BaozhaSmallParent.childCount - 1 - i);
						temp.position = ImageWinIcons [indexX, indexY].transform.position;
						temp.transform.SetAsFirstSibling ();
						temp.gameObject.SetActive (true);
						SkeletonGraphic skeletonBaozha =  Bind<SkeletonGraphic> (temp);
						var state = skeletonBaozha.AnimationState;
						state.SetAnimation (0, "animation", false);
						TrackEntry trackEntry= state.GetCurrent(0);
						// On completion the effect hides itself and returns to the end of the
						// list.
						trackEntry.Complete +=delegate (TrackEntry trackEntryDelegate) {
							temp.gameObject.SetActive(false);
							temp.transform.SetAsLastSibling ();
						};
					} else {
						GameObject temp = Instantiate (BaozhaSmall);
						temp.transform.parent = BaozhaSmallParent;
						temp.transform.localScale = Vector3.one;
						temp.transform.position = ImageWinIcons [indexX, indexY].transform.position;
						temp.gameObject.SetActive (true);
						temp.transform.SetAsFirstSibling ();
						SkeletonGraphic skeletonBaozha = Bind<SkeletonGraphic> (temp.transform);
						var state = skeletonBaozha.AnimationState;
						state.SetAnimation (0, "animation", false);
						TrackEntry trackEntry= state.GetCurrent(0);
						trackEntry.Complete +=delegate (TrackEntry trackEntryDelegate) {
							temp.SetActive(false);
							temp.transform.SetAsLastSibling ();
						};
					}
				} else {
					if (i <= BaozhaBigParent.childCount - 1 && !BaozhaBigParent.GetChild (BaozhaBigParent.childCount - 1 - i).gameObject.activeSelf) {
						Transform temp = BaozhaBigParent.GetChild (BaozhaBigParent.childCount - 1 - i);
						temp.position = ImageWinIcons [indexX, indexY].transform.position;
						temp.gameObject.SetActive (true);
						temp.transform.SetAsFirstSibling ();
						SkeletonGraphic skeletonBaozha = Bind<SkeletonGraphic> (temp);
						var state = skeletonBaozha.AnimationState;
						state.SetAnimation (0, "animation", false);

						TrackEntry trackEntry= state.GetCurrent(0);
						trackEntry.Complete +=delegate (TrackEntry trackEntryDelegate) {
							temp.gameObject.SetActive(false);
							temp.transform.SetAsLastSibling ();
						};
					} else {
						GameObject temp = Instantiate (BaozhaBig);
						temp.transform.parent = BaozhaBigParent;
						temp.transform.localScale = Vector3.one;
						temp.transform.position = ImageWinIcons [indexX, indexY].transform.position;
						temp.gameObject.SetActive (true);
						temp.transform.SetAsFirstSibling ();
						SkeletonGraphic skeletonBaozha = Bind<SkeletonGraphic> (temp.transform);
						var state = skeletonBaozha.AnimationState;
						state.SetAnimation (0, "animation", false);
						TrackEntry trackEntry= state.GetCurrent(0);
						trackEntry.Complete +=delegate (TrackEntry trackEntryDelegate) {
							temp.SetActive(false);
							temp.transform.SetAsLastSibling ();
						};
					}
				}


			} 
			// The first listed cell's type stands for the round.
			int jewelsType=Tools.HNSingleton<GameConfig>.Instance.nJewelsType [removeList [0]];
			int removeCount=count;
			int winScore= Tools.HNSingleton<GameConfig>.Instance.nWinMoney [index];
			// The score label goes on the middle listed cell: 5 cells gives list position 2.
			int posIndex = count / 2;
			ShowScore(index,ImageJewelIcons [removeList [posIndex] / 8, removeList [posIndex] % 8].transform.position,count,winScore);
			Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent (
				new ViewToViewAwardResult (
					jewelsType,
					removeCount,
					winScore
				)
			);
		}


		/// <summary>
		/// Finds, per column, the first empty row and the number of empty rows, and animates that
		/// column's refill; after 0.5 s it shows the win or replays removal on the new board.
		/// </summary>
		void JewwlsDropFuc(){
			for (int i = 0; i < ImageJewelIcons.GetLength (1); i++) {
				int indexX=-1;
				int count=0;
				for (int k = 0; k < ImageJewelIcons.GetLength (0); k++) {
					if (!ImageJewelIcons [k, i].enabled) {
						if(indexX==-1){
							indexX=k;
						}
						count++;
					}
				}
				//If No JewelsShow,Continue.
				if(indexX==-1){
					continue;
				}

				//						count插入的宝石总数
				LocalResourcesManager.Instance.PlayJewelsDropAudio ();
				SetMoveItem (i, indexX, count);
			}
			if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0) {
				Invoke ("ShowWinPanel", 0.5f);
			} else {
				Invoke ("RepeatRemove", 0.5f);
			}

		}
		void ShowWinPanel(){
			// 发送金币动画事件
			Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent (
				new ViewToViewShowWinScoreResult (
					Tools.HNSingleton<GameConfig>.Instance.iWinType,
					Tools.HNSingleton<GameConfig>.Instance.iWinMoney
				)
			);
			Tools.HNSingleton<GameConfig>.Instance.GameState = 4;
			Tools.HNSingleton<GameConfig>.Instance.ChangeState = false;
		}
		//indexY插入的列数，startX开始插入的坐标,count总补充的数量
		void SetMoveItem(int indexY,int startX,int count){
			// Every row from startX up gets a drop image (startX 3 gives 5), each with the sprite
			// GameConfig lists for its destination row, so nJewelsType must already hold the board
			// after the drop.
			int showDropItemCount = ImageJewelIcons.GetLength (0) - startX;
			for (int i = 0; i < showDropItemCount; i++) {
				if (i < DropList [indexY].childCount) {
					Image temp = DropList [indexY].GetChild (i).GetComponent<Image> ();
					int index = Tools.HNSingleton<GameConfig>.Instance.nJewelsType [(startX + i) * 8 + indexY];
					temp.sprite = LocalResourcesManager.Instance.JewelsType [index];
					temp.gameObject.SetActive (true);
				} else {
					GameObject temp=Instantiate (DropImage [indexY].gameObject);
					temp.transform.parent = DropList [indexY];
					temp.transform.localScale = Vector3.one;
					temp.transform.SetAsLastSibling ();
					Image imageTemp=temp.GetComponent<Image> ();
					int index = Tools.HNSingleton<GameConfig>.Instance.nJewelsType [(startX + i) * 8 + indexY];
					imageTemp.sprite = LocalResourcesManager.Instance.JewelsType [index];
					temp.SetActive (true);
				}
			}


			//j Drop Image tam
			//i Switch tam
			int mj = startX;
			// mi is the next row to fill and f1 the next drop image. Each surviving jewel is
			// hidden and a drop image moves from it to row mi with value (j - mi) * 0.2; passes
			// after the first find nothing new, as moved jewels are disabled.
			int mi = startX;
			int f1 = 0;
			// Trace: startX 2, rows 2 and 4 empty; rows 3, 5, 6, 7 go to 2, 3, 4, 5 with 0.2, 0.4,
			// 0.4, 0.4, leaving f1 at 4 and mi at 6.
			for (int i = 0; i < showDropItemCount; i++) {
				float dropreal = 0.0f;
				for (int j = mj; j < 8; j++) {
					if(ImageJewelIcons [j, indexY].enabled){
						mj = j;
						Transform dropItem = DropList [indexY].GetChild (f1);
						f1++;
						dropItem.position = ImageJewelIcons [j, indexY].transform.position;
						ImageJewelIcons [j, indexY].enabled = false;

						Vector3 targetPos = ImageJewelIcons [mi, indexY].transform.position;
						dropreal = (j-mi) * 0.2f;
						mi++;
						dropItem.GetComponent<JewelsDropItem> ().Drop (targetPos, dropreal);
					}

				}
			}
			// New jewels fall from the container origin into the remaining rows: in the trace, row
			// 6 with 0.4 at once and row 7 with 0.2 after 0.2 s.
			int ling = showDropItemCount - f1;
			for (int i = 0; i < ling; i++) {
				float dropreal = 0.0f;
				float delay = 0.0f;
				Transform dropItem = DropList [indexY].GetChild (f1);
				dropItem.localPosition = Vector3.zero;
				f1++;
				Vector3 targetPos = ImageJewelIcons [mi, indexY].transform.position;
				dropreal = (8-mi) * 0.2f;
				delay = i * 0.2f;
				mi++;
				Vector3 original=dropItem.transform.localPosition;
				dropItem.GetComponent<JewelsDropItem> ().Drop (targetPos, dropreal, delay);
			}


		}

		/// <summary>
		/// Re-enables every icon from the refilled board and hides drop images before the next
		/// rounds.
		/// </summary>
		void RepeatRemove(){
			InitJewels ();
			StartCoroutine ("ShowRemoveItem");
		}
		/// <summary>
		/// The child at position index is reused; if absent, one new copy of the first child is
		/// appended and used.
		/// </summary>
		void ShowScore(int index,Vector3 pos,int count,long winscore){
				if (index <= ScoreList.childCount - 1) {
					ScoreList.GetChild (index).GetComponent<ScoreItem> ().SetScore (pos, count,winscore);
				} else {
					GameObject score = Instantiate (Score);
					score.transform.parent = ScoreList;
					score.transform.localScale = Vector3.one;
					score.transform.SetAsLastSibling ();
					score.SetActive (true);
					score.GetComponent<ScoreItem> ().SetScore (pos, count,winscore);
				}

		}

		#endregion

		void Start(){
			ShowStandBy ();
		}

		void Update(){
		}
	}
}
