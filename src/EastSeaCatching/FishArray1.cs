/*
 * Builds a formation that enters from one side of the screen: a tween slides the whole prefab
 * horizontally, carrying 148 small fish on named child slots and six larger fish on the bigfish
 * anchors. GetInstance loads and positions the prefab. Draw then fills it from a CMD_S_SwitchScene
 * message, reading fish_id and fish_kind in order, so entries 0-147 go to the small fish and
 * 148-153 to the large ones. Finish clears the fish manager and destroys the formation.
 */
using UnityEngine;
using DG.Tweening;


namespace EastSeaCatching
{
	//每条鱼间隔恒定
public class FishArray1 : FishArrayBase {

	public Transform smallFish;
	public Transform[] bigfish;


	/// <summary>
	/// Next entry of sceneData to read; every created fish advances it.
	/// </summary>
	int tempIndex;
	/// <summary>
	/// Count of entries consumed by Add, which copies it back into tempIndex.
	/// </summary>
	int fishIndex;
	int fishType;




	CMD_S_SwitchScene sceneData ;


	public static FishArray1 GetInstance()
	{
		
		
		// The prefab is created under the scene's fish list; when IsViewTran is true, the start
		// and end X are mirrored so it travels left to right instead of right to left.
		GameObject go=ResourcesLoader.instance.Load("FishArray1",FishGameScene.instance.fishList,true);
		if(GameLogicTable.Instance.IsViewTran()){
			go.transform.localPosition=new Vector3(-11f,0,0);
			go.transform.GetComponent<TweenPosition>().Form=new Vector3(-11f,0,0);
			go.transform.GetComponent<TweenPosition>().To=new Vector3(15f,0,0);			
		}
		else{
			go.transform.localPosition=new Vector3(11f,0,0);
			go.transform.GetComponent<TweenPosition>().Form=new Vector3(11f,0,0);
			go.transform.GetComponent<TweenPosition>().To=new Vector3(-15f,0,0);
		}
		// Disabling and then enabling the component makes Unity call its OnDisable and OnEnable
		// again after the new endpoints are set.
		go.transform.GetComponent<TweenPosition>().enabled=false;
		go.transform.GetComponent<TweenPosition>().enabled=true;
		FishArray1 script=go.GetComponent<FishArray1>();
		return script;
	}



	void Start()
	{
		if(GameLogicTable.Instance.IsViewTran()){
			// Rotating 180 degrees on all three axes turns the formation for the transformed view.
			transform.Rotate(180f,180f,180f);
		}else{
			transform.Rotate(0f,0f,0f);
		}
	}

	void AddCricle1(Transform parent,float angle,float rid)
	{
		parent.Rotate(Vector3.forward,angle);
		Vector3 about=parent.right*rid+parent.position;
		int tempId=sceneData.fish_id[tempIndex];
		int tempFishKindId=sceneData.fish_kind[tempIndex];
		tempIndex++;
		parent.transform.localEulerAngles=Vector3.zero;
		Fish fish=Fish.GetInstance(1000,tempFishKindId,about,fishType,null);
		if(fish==null){
			return;
		}
		fish.transform.parent=parent;
		fish.transform.localEulerAngles=new Vector3(180f,90f,0);
		fish.fishId=tempId;
		FishManager.instance.AddFish(fish);
		if(tempFishKindId==(int)FishType.FISH_TIAN_YU){
			fish.transform.Find("obj").GetComponent<SpriteRenderer>().color=Color.red;
		}
	}

	void AddYaoQianShu(Transform parent)
	{
		int tempId=sceneData.fish_id[tempIndex];
		int tempFishKindId=sceneData.fish_kind[tempIndex];
		tempIndex++;
		Fish fish=Fish.GetInstance(1000,0,Vector3.zero,0,parent);
		if(fish==null){
			return;
		}
		fish.transform.parent=parent;
		fish.transform.localPosition=Vector3.zero;
		fish.transform.localEulerAngles=new Vector3(0f,90f,0f);
		fish.fishId=tempId;
		FishManager.instance.AddFish(fish);
	}

	/// <summary>
	/// Each child named fish_0 up to fish_(count-1) is looked up under grandfather. For 148 that
	/// means fish_0 to fish_147, consuming sceneData entries 0 to 147.
	/// </summary>
	void Add(float fishCount,Transform grandfather)
	{
		for(int i=0;i<fishCount;i++)
		{
			Transform parent=grandfather.Find("fish_"+i);
			AddYaoQianShu(parent);
		}
		fishIndex+=(int)fishCount;
		tempIndex=fishIndex;

	}


	public override void Draw(CMD_S_SwitchScene data){
		sceneData=data;

		// If the first kind is FISH_TIAN_YU, the second entry's kind is taken instead.
		fishType=data.fish_kind[0];
		if(fishType==(int)FishType.FISH_TIAN_YU){
			fishType=data.fish_kind[1];
		}

		Add(148,smallFish);

			// The six large fish read entries 148 to 153, continuing from where Add left
			// tempIndex; bigfish must hold at least six anchors.
			for (int i = 0; i < 6; i++) {
				int tempId= sceneData.fish_id[tempIndex];
				int fishKind= sceneData.fish_kind[tempIndex];
				Fish yyFish = Fish.GetInstance (data.fish_id [tempIndex],data.fish_kind [tempIndex], bigfish[i].position,0,null);
					yyFish.transform.parent = bigfish [i];
				yyFish.fishId = tempId;
					yyFish.transform.localEulerAngles = new Vector3 (0,90, 0);
					yyFish.transform.localPosition = Vector3.zero;
					yyFish.transform.localScale = Vector3.one;
					FishManager.instance.AddFish (yyFish);
				yyFish.gameObject.SetActive (true);
				tempIndex++;
				}

	}




	public override void Finish(){
		FishManager.instance.ClearFish();
		if(gameObject.activeSelf){
			Destroy(gameObject);
		}
	}

}
}
