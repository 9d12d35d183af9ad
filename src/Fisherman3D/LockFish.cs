/*
 * Shows a numbered lock marker over a fish that a seat has targeted, and keeps a static table of
 * which fish each seat has locked. GetInstance spawns the marker and records seat to fish.
 * CancelLockFish removes a fish's entry. Each marker's Update follows its fish, and the marker
 * destroys itself once the fish leaves the table or FishManager no longer finds its id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fisherman3D
{
	public class LockFish : MonoBehaviour 
	{
		/// <summary>
		/// The table is shared by all markers until ClearData. It holds one entry per seat, and a
		/// new lock replaces the old one.
		/// </summary>
		public static Dictionary<int, Fish> selectfishDic = new Dictionary<int, Fish>();
		
		public static Fish myLockFish
		{
			get
			{
				if(selectfishDic.ContainsKey(GameManager.instance.mySeat) && selectfishDic[GameManager.instance.mySeat] != null)
				{
					return selectfishDic[GameManager.instance.mySeat];
				}
				return null;
			}
		}
		
		//被锁定的鱼
		private Fish fish;
		
		public static LockFish GetInstance(Vector3 p,Fish fish,int seat)
		{
			GameObject go  = ResourcesLoader.instance.Load("Lock",UIBase.instance.goldList);
			go.transform.position = p;
			LockFish lockfish = go.GetComponent<LockFish>();
			if(lockfish == null) return null;
			
			Text txt = go.transform.Find("Text").GetComponent<Text>();
			// The label is one-based, so seat 0 shows "1".
			int id = seat + 1;
			if(txt != null) txt.text = id.ToString();
			
			lockfish.fish = fish;
			if(selectfishDic.ContainsKey(seat) == false)
			{
				selectfishDic.Add(seat, fish);
			}
			else
			{
				selectfishDic[seat] = fish;
			}
			return lockfish;
		}
		
		public static void CancelLockFish(Fish fish)
		{
			int seat = -1;
			// Stops at the first seat found. If two seats lock the same fish, only one entry is
			// removed.
			foreach(int s in selectfishDic.Keys)
			{
				if(selectfishDic[s] == fish)
				{
					seat = s;
					break;
				}
			}
			if(seat != -1)
			{
				selectfishDic.Remove(seat);
			}
		}
		
		void Update()
		{
			if(selectfishDic.ContainsValue(fish))
			{
				if(FishManager.instance.GetFishById(fish.fishId))
				{
					transform.position = new Vector3(fish.uiPostion.x,fish.uiPostion.y,Bullect.depth);
				}
				else
				{
					UnityEngine.GameObject.Destroy(gameObject);
				}
			}
			else
			{
				UnityEngine.GameObject.Destroy(gameObject);
			}
		}
		
		public static void ClearData()
		{
			selectfishDic.Clear();
		}
	}
}
