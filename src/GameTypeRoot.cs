/*
 * Root of the game-switch panel: it resolves the GameListManager, shows one paging point per game
 * of the selected type with the selected game lit, and initialises the GameChangeItem children
 * each time it is enabled. When a slide finishes, OnChangeRoomShow updates the manager's selection
 * and the pager and requests that game's room info.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Content;
using HallInterface;
using RoomInterface;

public class GameTypeRoot : MonoBehaviour
{

    List<GameInfo> gameInfo;
    PagingPoint pagingPoint;

    public GameListManager manager;


    /// <summary>
    /// Every read fetches the list anew from the manager and caches it in gameInfo, which
    /// OnChangeRoomShow then reads.
    /// </summary>
    public List<GameInfo> GameInfo
    {
        get
        {
            gameInfo = manager.GetSelectTypeGameInfo();
            return gameInfo;
        }
    }

    void Awake()
    {
        try
        {
            if (manager == null)
            {
                // Falls back to the hall view's manager when none is assigned; any exception is
                // logged and Awake carries on.
                manager = GameController.Instance.GetPage<HallInterface.HallView>().gameListManager;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        pagingPoint = transform.Find("PointRoot").GetComponent<PagingPoint>();
    }

    void OnEnable()
    {
        InitInfo();
    }

    private void InitInfo()
    {
        if (GameInfo != null && GameInfo.Count > 0)
        {
            pagingPoint.Init(GameInfo.Count - 1);
            pagingPoint.gameObject.SetActive(true);
        }
        else
        {
            pagingPoint.gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < GameInfo.Count; i++)
        {
            if (manager.selectGameInfo == GameInfo[i])
            {
                pagingPoint.Change(i);
            }
        }
        GameChangeItem[] items = this.GetComponentsInChildren<GameChangeItem>();
        foreach (GameChangeItem item in items)
        {
            item.Init();
        }
    }

    public void OnChangeRoomShow(int gameId)
    {
        manager.SelectGameChange(gameId);

        // Uses the list cached by the last GameInfo read, which ShowChange performs before the
        // slide starts.
        for (int i = 0; i < gameInfo.Count; i++)
        {
            //选中的id相同则执行
            if (gameId == gameInfo[i].gameId)
            {
                pagingPoint.Change(i);
                manager.selectGameInfo = gameInfo[i];

                manager.GameRoomInfoRequest(gameId); //页面请求这个协议
                manager.RoomSelectGameEvent();
            }
        }
    }
}
