/*
 * Holds the local player's money, win score and pond, and raises an EventCenter event from each
 * setter so that views can refresh. iMoney raises its event on every assignment, while iWinScore
 * and iPond raise theirs only when the value changes.
 */
using UnityEngine;
using VelveVia;
using EventHandleModel;
using Tools;

public class VelveViaMyInfo
{
	private long imoney = 0;
	private long iwinMoney = 0;

	private long ipond = 0;

	private string iname;
	private Sprite ilogo;

	public VelveViaMyInfo()
	{
	}

	public long iMoney
	{
		get { return imoney; }
		set 
		{
			imoney = value; 
			HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyMyMoneyResult(imoney));
		}
	}

	public long iWinScore
	{
		get { return iwinMoney; }
		set 
		{ 
			// An equal value is just reassigned, so a repeated score raises no event.
			if(iwinMoney == value)
			{
				iwinMoney = value;
			}
			else
			{
				iwinMoney = value;
				HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyMyWinSocreResult(iwinMoney));
			}
		}
	}

	public long iPond
	{
		get { return ipond; }
		set 
		{ 
			if(ipond == value)
			{
				ipond = value;
			}
			else
			{
				ipond = value;
				HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyPondSocreResult(iPond));
			}
		}
	}

}
