/*
 * Kills a fish when its collider leaves this trigger, recognising fish by a parent whose name
 * contains "fish".
 */
using System;
using UnityEngine;
using Tools;
//出屏幕域检测
namespace Fisherman3D
{
	public class OutScreenCollider : MonoBehaviour 
	{
		void Start () 
		{
		}
		
		void Update () 
		{
		
		}
		
		void OnTriggerExit(Collider other)
		{
			string name = other.transform.parent.name;
			if(name.Contains("fish"))
			{
                Fish fish = other.transform.parent.Find("fish").GetComponent<Fish>();
                fish.KillFish();
			}
		}
	}
}
