/*
 * Builds two concentric-ring formations, each made of three rings of 50, 40 and 30 fish at radii
 * 3.7, 2.9 and 2.1 around a centre fish, and registers the fish with FishManager. Draw reads the
 * scene message in order through fishIndex: circle one takes entries 0-120 and circle two takes
 * 121-241. Each ring's type argument comes from GetFishType applied to the ring's first entry.
 * Finish clears the manager and destroys the object.
 */
using UnityEngine;
using DG.Tweening;


namespace EastSeaCatching
{
	// 3个正圆鱼   错行排列。间距不规则
public class FishArray3 : FishArrayBase {

	public Transform cricle1;
	public Transform cricle2;

	/// <summary>
	/// Next entry to read; it must stay in step with the fixed indices used in Draw.
	/// </summary>
	int fishIndex;
	CMD_S_SwitchScene sceneData;

	public static FishArray3 GetInstance()
	{
		GameObject go=ResourcesLoader.instance.Load("FishArray3",FishGameScene.instance.fishList,true);
		FishArray3 script=go.GetComponent<FishArray3>();
		return script;
	}


	void Start()
	{
		if(GameLogicTable.Instance.IsViewTran()){
			transform.Rotate(0,0,180);
		}else{
			transform.Rotate(0,0,0f);
		}
	}


	void AddCricle1(Transform parent,float angle,float rid,int ftype)
	{
		// The parent is rotated by angle, and the point rid along its rotated right axis gives the
		// fish's world position. The rotation is then reset to zero so each call starts from the
		// same orientation.
		parent.Rotate(Vector3.forward,angle);
		Vector3 about=parent.right*rid+parent.position;
		int tempId=sceneData.fish_id[fishIndex];
		int tempFishKindId=sceneData.fish_kind[fishIndex];
		fishIndex++;
		Fish fish=Fish.GetInstance(tempId,tempFishKindId,about,ftype,null);
		if(fish==null)
			return;
		// FISH_TIAN_YU fish are tinted red on their obj child.
		if(tempFishKindId==(int)FishType.FISH_TIAN_YU){
			fish.transform.Find("obj").GetComponent<SpriteRenderer>().color=Color.red;
		}
		parent.transform.localEulerAngles=Vector3.zero;
		// Circle-one fish are turned to 270 degrees about Y before parenting; AddCricle2 leaves
		// the prefab's rotation unchanged.
		fish.transform.localEulerAngles=new Vector3(0,90+180,0);
		fish.transform.parent=parent;
		if(fish!=null){
			FishManager.instance.AddFish(fish);
		}
	}

	void AddCricle2(Transform parent,float angle,float rid,int ftype)
	{
		parent.Rotate(Vector3.forward,angle);
		Vector3 about=parent.right*rid+parent.position;
		int tempId=sceneData.fish_id[fishIndex];
		int tempFishKindId=sceneData.fish_kind[fishIndex];
		fishIndex++;
		Fish fish=Fish.GetInstance(tempId,tempFishKindId,about,ftype,null);
		if(fish==null)
			return;
		if(tempFishKindId==(int)FishType.FISH_TIAN_YU){
			fish.transform.Find("obj").GetComponent<SpriteRenderer>().color=Color.red;
		}
		parent.transform.localEulerAngles=Vector3.zero;
		fish.transform.parent=parent;
		if(fish!=null){
			FishManager.instance.AddFish(fish);
		}
	}

	void Add1(float fishCount,Transform parent,float raido,int fishType)
	{
		for(int i=0;i<fishCount;i++)
		{
			// fishCount is a float, so the division keeps fractions: the step is 7.2 degrees for
			// 50 fish, 9 for 40 and 12 for 30, applied negated.
			float angle= 360*i /fishCount ;
			AddCricle1(parent,-angle,raido,fishType);
		}
	}

	void Add2(float fishCount,Transform parent,float raido,int fishType)
	{
		for(int i=0;i<fishCount;i++)
		{
			float angle= 360*i /fishCount ;
			AddCricle2(parent,-angle,raido,fishType);
		}
	}

	public override void Draw(CMD_S_SwitchScene data){
		sceneData=data;
		Add1(50,cricle1,3.7f,GetFishType(0));
		Add1(40,cricle1,2.9f,GetFishType(50));
		Add1(30,cricle1,2.1f,GetFishType(90));
		Fish fish1=Fish.GetInstance(data.fish_id[120],data.fish_kind[120],cricle1.position,0,null);
		fish1.transform.parent=cricle1;
		fish1.transform.localEulerAngles=new Vector3(0f,90f+180f,0f);
		// fish1 used entry 120 directly, so fishIndex is advanced to 121 to keep the next ring
		// aligned.
		fishIndex++;

		Add2(50,cricle2,3.7f,GetFishType(121));
		Add2(40,cricle2,2.9f,GetFishType(171));
		Add2(30,cricle2,2.1f,GetFishType(211));
		Fish fish2=Fish.GetInstance(data.fish_id[241],data.fish_kind[241],cricle2.position,0,null);
		fish2.transform.parent=cricle2;
		fish2.transform.localEulerAngles=new Vector3(0f,90f,0f);
		FishManager.instance.AddFish(fish2);
		FishManager.instance.AddFish(fish1);
	}


	//先判断鱼种是不是30如果是30则说明是圆点鱼。应该select下一条鱼的鱼种做为这条鱼的shuxing
	int GetFishType(int i)
	{
		// When entry i is FISH_TIAN_YU, kind i+1 is read, so the array needs one entry past i.
		if(sceneData.fish_kind[i]==(int)FishType.FISH_TIAN_YU)
			i++;
		return sceneData.fish_kind[i];
	}

	public override void Finish(){
		FishManager.instance.ClearFish();
		if(gameObject.activeSelf){
			Destroy(gameObject);
		}
	}

}
}
