/*
 * Runs a callback once after a delay on its own throwaway GameObject, and cancels it if a given
 * hall event fires first. In either case the object destroys itself and stops listening.
 */
using System.Collections;
using EventHandleModel;
using HallEvent;
using Tools;
using UnityEngine;

public class DelayProcesser : MonoBehaviour
{
	public delegate void ProcessBlock();

	private ProcessBlock _ProcessBlock;

	private float _DelayTime;

	private HNHallEventID _ExitEvent;

	/// <summary>
	/// These fields are set before Unity calls Start on the new component, so Start sees them. The
	/// exit event defaults to Hall_Connect_Event.
	/// </summary>
	public static DelayProcesser DelayDo(ProcessBlock process, float delay, HNHallEventID exitEvent = HNHallEventID.Hall_Connect_Event)
	{
		GameObject gameObject = new GameObject("BlockProcesser");
		DelayProcesser delayProcesser = gameObject.AddComponent<DelayProcesser>();
		delayProcesser._ProcessBlock = process;
		delayProcesser._DelayTime = delay;
		delayProcesser._ExitEvent = exitEvent;
		return delayProcesser;
	}

	private void Start()
	{
		HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(_ExitEvent, ExitThis, false);
		StartCoroutine(CoroutineProcess(_DelayTime));
	}

	private void ExitThis(IEvent evt)
	{
		// Destroying the object also stops the pending coroutine, so if the exit event arrives
		// first the callback never runs.
		Object.DestroyObject(base.gameObject);
		if (HNBehaviourSingleton<EventCenter>.Instance != null)
		{
			HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(_ExitEvent, ExitThis);
		}
	}

	private IEnumerator CoroutineProcess(float time)
	{
		yield return new WaitForSeconds(time);
		if (_ProcessBlock != null)
		{
			_ProcessBlock();
		}
		ExitThis(null);
	}

	private void Update()
	{
	}
}
