/*
 * Lays two columns of 100 fish on line1 and line2, then releases them to swim out in opposite
 * directions. 2.5 seconds later it sends two staggered streams of seven fish along the p11-p13 and
 * p23-p21 paths. Draw must run first: it stores the message and consumes fish_id entries 0-199 for
 * the columns, while StartComingFish reads the fixed entries 200-213. Fish are registered with
 * FishManager, and Finish clears them and destroys the formation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

namespace EastSeaCatching
{
	//2条线上的鱼直线追逐
public class FishArray2 : FishArrayBase {

	public Transform line1;
	public Transform line2;

	public Transform p11;
	public Transform p12;
	public Transform p13;

	public Transform p21;
	public Transform p22;
	public Transform p23;

	/// <summary>
	/// Next fish_id entry for the columns. Line1Fish runs before Line2Fish, so line1 gets entries
	/// 0-99 and line2 gets 100-199.
	/// </summary>
	int fishIndex;
	CMD_S_SwitchScene sceneData;


	List<Fish> linelist_1=new List<Fish>();
	List<Fish> linelist_2=new List<Fish>();
		
	 public static  FishArray2 GetInstance()
	{
		GameObject go=ResourcesLoader.instance.Load("FishArray2",FishGameScene.instance.fishList,true);
		FishArray2 script=go.GetComponent<FishArray2>();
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

	/// <summary>
	/// With dir -1, local y runs from 6.5 at i=0 down to 6.5-99*0.13 = -6.37 at i=99, a column
	/// about 12.9 units long.
	/// </summary>
	void Line2Fish(Transform t,int dir)
	{
		for(int i=0;i<100;i++)
		{
			Vector3 about=new Vector3(0,i*0.13f*dir+6.5f,0);
			Fish fish=Fish.GetInstance(1000,0,Vector3.zero,0,t);
			fish.transform.localEulerAngles=Vector3.zero;
			fish.transform.localPosition=about;
			fish.fishId=sceneData.fish_id[fishIndex];
			FishManager.instance.AddFish(fish);
			linelist_2.Add(fish);
			fishIndex++;
		}
	}

	void Line1Fish(Transform t,int dir)
	{
		for(int i=0;i<100;i++)
		{
			Vector3 about=new Vector3(0,i*0.13f*dir+6.5f,0);
			Fish fish=Fish.GetInstance(1000,0,Vector3.zero,0,t);
			// Line1 fish are turned 180 degrees about Y so they face opposite to the line2 fish.
			fish.transform.localEulerAngles=new Vector3(0,180,0);
			fish.transform.localPosition=about;
			fish.fishId=sceneData.fish_id[fishIndex];
			FishManager.instance.AddFish(fish);
			linelist_1.Add(fish);
			fishIndex++;
		}
	}

	public override void Draw(CMD_S_SwitchScene data){
		sceneData=data;
		Line1Fish(line1,-1);
		Line2Fish(line2,-1);
		StartCoroutine(StartComingFish());
		StartCoroutine(SwimForward(linelist_2,transform.up));
		StartCoroutine(SwimForward(linelist_1,-transform.up));
	
	}
	IEnumerator SwimForward(List<Fish> listfish,Vector3 po)
	{
		// Waiting zero seconds defers the loop until the coroutine resumes, after Draw has placed
		// both columns.
		yield return new WaitForSeconds(0f);
		for(int i=0;i<listfish.Count;i++)
		{
			if(listfish[i]!=null)
			{
				// Re-parenting to this object's parent detaches the fish from its line so it moves
				// independently. The speed is a random int from 5 to 9, because the int overload
				// of Range excludes its upper bound.
				listfish[i].transform.parent=transform.parent;
				if(listfish[i].gameObject.activeSelf)
					listfish[i].SwimToMid(listfish[i].transform.position,listfish[i].FaceDir(),UnityEngine.Random.Range(5,10));
			}
		}
	}

	IEnumerator StartComingFish()
	{
		yield return new WaitForSeconds(2.5f);
		// Delays are (i-200)*5, so the seven fish start at 0, 5, ... 30 seconds; the second stream
		// uses the same spacing.
		for(int i=200;i<207;i++)
		{
			AddFish(1,sceneData.fish_id[i],sceneData.fish_kind[i],(float)(i-200)*5);
		}
		for(int i=207;i<214;i++)
		{
			AddFish(-1,sceneData.fish_id[i],sceneData.fish_kind[i],(float)(i-207)*5);
		}
	}
	void AddFish(int dir,int id,int type,float delay)
	{
		if(dir==1){
			Fish newFish =Fish.GetInstance(id,type,Vector3.zero,0,p11);
			newFish.transform.parent=p21;
			newFish.transform.localEulerAngles=new Vector3(0,90,0);
			newFish.transform.localPosition=Vector3.zero;
			newFish.transform.localScale=Vector3.one;
			newFish.gameObject.SetActive(true);
			// With dir 1 the fish swims p11 to p12 to p13. The other branch runs the reverse path
			// p23 to p22 to p21, and both pass 8 as the last argument.
			newFish.Swim(p11.position,p12.position,p13.position,delay,8f);
			FishManager.instance.AddFish(newFish);
		}else{
			Fish newFish =Fish.GetInstance(id,type,Vector3.zero,0,p21);
			newFish.transform.parent=p21;
			newFish.transform.localEulerAngles=new Vector3(0,0,0);
			newFish.transform.localPosition=Vector3.zero;
			newFish.transform.localScale=Vector3.one;
			newFish.gameObject.SetActive(true);
			newFish.Swim(p23.position,p22.position,p21.position,delay,8f);
			FishManager.instance.AddFish(newFish);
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
