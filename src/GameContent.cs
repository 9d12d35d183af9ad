/*
 * Provides a base for client modules that talk to the platform socket and the event center through
 * static helpers, plus a game-level content class tied into the controller's lifecycle. Every
 * helper first checks that the singleton instance exists and does nothing when it does not. Calls
 * made while the socket or event center is absent are therefore dropped instead of throwing.
 */
using System;
using UnityEngine;
using Tools;
using Common;
using ClientPlat;
using CellInteraction;
using UserInterface;

public class ModuleContent : IDisposable
{
    /// <summary>
    /// Forwards a message keyed by a main and assistant ID pair with a payload object; nothing is
    /// returned, so callers cannot tell whether it was sent.
    /// </summary>
    public static void SendData(uint bMainID, uint bAssistantID, System.Object structobj)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.SendData(bMainID, bAssistantID, structobj);
        }
    }

    public static void SendData(uint bMainID, uint bAssistantID)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.SendData(bMainID, bAssistantID);
        }
    }

    /// <summary>
    /// Registers a handler for all messages under a main ID; the overload below narrows it to one
    /// assistant ID. Pair each registration with the matching RemoveProcess.
    /// </summary>
    protected static void AddProcess(uint MainID, Common.PrecessPackage selector)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.AddProcess(MainID, selector);
        }
    }
    protected static void AddProcess(uint MainID, uint AssistantID, Common.PrecessPackage selector)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.AddProcess(MainID, AssistantID, selector);
        }
    }
    protected static void RemoveProcess(uint MainID)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.RemoveProcess(MainID);
        }
    }
    protected static void RemoveProcess(uint MainID, uint AssistantID)
    {
        if (null != PlatFormSocket.Instance)
        {
            PlatFormSocket.Instance.RemoveProcess(MainID, AssistantID);
        }
    }
   
    public static void PushEvent(EventHandleModel.IEvent evt)
    {
        if( null != HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance)
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evt);
        }
    }

    /// <summary>
    /// Empty here, so subclasses can override it to release what they registered.
    /// </summary>
    public virtual void Dispose()
    {
        
    }
}

public class GameContent : ModuleContent, IFunction
{
	public GameController gameController;

	/// <summary>
	/// Returns null in the base class; subclasses override it to supply a page for the given
	/// argument.
	/// </summary>
	public virtual UIPageBase RequestEnter(System.Object o)
	{
		return null;
	}

    public virtual Transform CreateEntry(System.Object o)
    {
        return null;
    }
    public virtual void OnLoginComplate()
    {

    }

	/// <summary>
	/// Does nothing when gameController has not been assigned, so the message is dropped.
	/// </summary>
	public void ShowMsg(string msg)
	{
		if(gameController != null)
		{
			gameController.PrintMsg(msg);
		}
	}
    public virtual void ClearData()
    {
    }
    public virtual void OnEnterHall(bool bFristEnter)
    {
    }
    public virtual void OnLeaveHall()
    {
    }
}
