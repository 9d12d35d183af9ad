/*
 * Swipeable game icon panel: a horizontal drag past a small threshold slides this item out and a
 * sibling GameChangeItem in, showing the previous or next entry of the GameTypeRoot game list.
 * Init, called by GameTypeRoot, locates the root two levels up, picks the sibling as the incoming
 * panel and loads the selected game's icon. The drag handlers allow one change per drag and none
 * while a slide runs. ShowChange flags the manager as changing rooms and tweens both items with
 * DOTween; on completion it hides this item and reports the new game id to GameTypeRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Content;
using DG.Tweening;
using UnityEngine.EventSystems;
using RoomInterface;

public class GameChangeItem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    /// <summary>
    /// Index of the shown game in GameTypeRoot.GameInfo; set from the selected game in Init, or by
    /// the outgoing sibling in ShowChange.
    /// </summary>
    public int currentId;
    /// <summary>
    /// Sibling used as the incoming panel during a slide; when there is none, ShowChange stops
    /// before anything moves.
    /// </summary>
    private GameChangeItem other;
    public GameTypeRoot gameTypeRoot;
    private bool isDraging;
    private bool valueChanged;
    /// <summary>
    /// Horizontal drag distance in pixels that must be exceeded before a change fires.
    /// </summary>
    private float offset = 30;
    /// <summary>
    /// True on both items while a slide tween runs; OnBeginDrag ignores new drags until the tween
    /// completes.
    /// </summary>
    public bool isMoving;
    private Vector2 startPos;
    /// <summary>
    /// Slide distance: the incoming item starts one width (526 units) to the side, and the outgoing
    /// item moves by the same amount.
    /// </summary>
    private Vector3 Size = new Vector3(526, 0f);

    void Update()
    {
    }

    void Start()
    {
    }

    void OnEnable()
    {
    }

    public void Init()
    {
        gameTypeRoot = transform.parent.parent.GetComponent<GameTypeRoot>();
        List<GameInfo> gameInfo = gameTypeRoot.GameInfo;
        if (gameInfo == null || gameInfo.Count == 0)
        {
            return;
        }
        // Only active siblings are returned, so a sibling hidden after a slide is not found; the
        // last non-self entry becomes other.
        GameChangeItem[] items = transform.parent.GetComponentsInChildren<GameChangeItem>();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == this)
            {
                // Only the first item syncs currentId to the selected game, e.g. a selected entry
                // at index 2 gives currentId 2.
                if (i == 0)
                {
                    for (int j = 0; j < gameInfo.Count; j++)
                    {
                        if (gameInfo[j] == gameTypeRoot.manager.selectGameInfo)
                        {
                            currentId = j;
                        }
                    }
                    InitByGameInfo(gameTypeRoot.manager.selectGameInfo);
                }
            }
            else
            {
                other = items[i];
                InitByGameInfo(gameTypeRoot.manager.selectGameInfo);
            }
        }
    }

    #region EventHandle

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isMoving)
        {
            Debug.Log("移动为false");
            return;
        }
        if (isDraging)
        {
            return;
        }
        startPos = eventData.position;
        valueChanged = false;
        isDraging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (valueChanged)
        {
            return;
        }
        // Example: a drag starting at x 100 that reaches 131 swipes right to the previous entry;
        // one that reaches 69 swipes left to the next.
        if (startPos.x + offset < eventData.position.x)
        {
            ShowChange(true);
        }
        else if (startPos.x - offset > eventData.position.x)
        {
            ShowChange(false);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
    }
    #endregion

    public void InitByGameInfo(GameInfo info)
    {
        transform.Find("Image").GetComponent<Image>().sprite = Utils.GetResourceByPath<Sprite>("Sprites/GameIcon/" + info.gameId);
        transform.Find("Shadow").GetComponent<Image>().sprite = Utils.GetResourceByPath<Sprite>("Sprites/GameIcon/" + info.gameId + "_Shadow");
    }

    public void ShowChange(bool next)
    {
        List<GameInfo> gameInfo = gameTypeRoot.GameInfo;
        // Set before the bounds checks, so even a refused change at either end uses up this drag.
        valueChanged = true;
        if (other == null)
        {
            return;
        }
        gameTypeRoot.manager.isChangingRoom = true;
        GameInfo info = null;
        int id;
        // Swiping right moves toward index 0 and swiping left toward the end; at either end the
        // changing flag is cleared and nothing moves.
        if (next)
        {
            if (currentId != 0)
            {
                info = gameInfo[currentId - 1];
                id = currentId - 1;
            }
            else
            {
                gameTypeRoot.manager.isChangingRoom = false;
                return;
            }
        }
        else
        {
            if (gameInfo.Count - 1 != currentId)
            {
                info = gameInfo[currentId + 1];
                id = currentId + 1;
            }
            else
            {
                gameTypeRoot.manager.isChangingRoom = false;
                return;
            }
        }
        other.currentId = id;
        other.InitByGameInfo(info);
        other.gameObject.SetActive(true);
        isMoving = true;
        other.isMoving = true;
        if (next)
        {
            // The incoming item is placed one width to the left and both tween right over 0.6 s,
            // e.g. with this at x 0, other starts at -526 and this ends at 526.
            other.transform.localPosition = transform.localPosition - Size;
            other.transform.DOLocalMoveX(transform.localPosition.x, 0.6f).SetEase(Ease.InQuad);
            transform.DOLocalMoveX(transform.localPosition.x + Size.x, 0.6f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                gameObject.SetActive(false);
                gameTypeRoot.OnChangeRoomShow(info.gameId);
                gameTypeRoot.manager.isChangingRoom = false;
                isMoving = false;
                other.isMoving = false;
            });
        }
        else
        {
            other.transform.localPosition = transform.localPosition + Size;
            other.transform.DOLocalMoveX(transform.localPosition.x, 0.6f).SetEase(Ease.InQuad);
            transform.DOLocalMoveX(transform.localPosition.x - Size.x, 0.6f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                gameObject.SetActive(false);
                gameTypeRoot.OnChangeRoomShow(info.gameId);
                gameTypeRoot.manager.isChangingRoom = false;
                isMoving = false;
                other.isMoving = false;
            });
        }
    }
}
