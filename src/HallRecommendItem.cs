/*
 * A two-slot carousel of recommended games. Two HallRecommendItem siblings under one parent find
 * each other. The visible one shows a game icon; a drag of more than 30 units, or 20 s idle on the
 * main-control item, loads the neighbouring game into the other item. Both items then slide 346
 * units with DOTween, and the old one hides itself once its tween ends. Main control and the
 * paging indicator pass to the newly shown item. Clicking the icon enters the game only if its
 * asset bundle is already local.
 */
using DG.Tweening;
using EventHandleModel;
using HallInterface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HallRecommendItem : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler
{
    /// <summary>
    /// Index into gameInfo of the game this item shows.
    /// </summary>
    public int currentId;

    /// <summary>
    /// Seconds since the last change, accumulated by AutoScroll. ShowChange and OnEnable reset it
    /// for both items.
    /// </summary>
    [SerializeField]
    private float autoScroll;

    private List<RoomInterface.GameInfo> gameInfo;

    /// <summary>
    /// The sibling item, assigned in Init. ShowChange does nothing beyond marking the drag used
    /// while this is null.
    /// </summary>
    private HallRecommendItem other;

    /// <summary>
    /// Together with valueChanged, this allows only one change per drag. valueChanged is cleared at
    /// drag start and set by ShowChange.
    /// </summary>
    private bool isDraging;

    private bool valueChanged;

    /// <summary>
    /// True while the slide tween runs. It blocks new drags and is cleared for both items in the
    /// tween's OnComplete.
    /// </summary>
    public bool isMoving;

    private Vector2 startPos;

    private RoomInterface.GameInfo selectedGameInfo;

    /// <summary>
    /// Only the main-control item advances on idle timeout and initializes paging. ShowChange hands
    /// the flag to the item being shown.
    /// </summary>
    [SerializeField]
    private bool isMainControl;

    [SerializeField]
    private HallInterface.PagingPoint paging;

    private Button ButtonOnclick;

    /// <summary>
    /// Size.x is the slide distance in local units. offset is the horizontal drag threshold in
    /// pointer position units.
    /// </summary>
    Vector3 Size = new Vector3(346, 0);
    float offset = 30;

    private void Awake()
    {
        ButtonOnclick = transform.Find("ImageGame").GetComponent<Button>();
    }

    /// <summary>
    /// Rewires the click and restarts the idle timer for this item. It does the same for the
    /// sibling when that sibling is active, so both count from zero.
    /// </summary>
    void OnEnable()
    {
        ButtonOnclick.onClick.RemoveAllListeners();
        ButtonOnclick.onClick.AddListener(OnClick);
        autoScroll = 0;
        StopAllCoroutines();
        StartCoroutine(AutoScroll());
        if (other != null)
        {
            other.autoScroll = 0;
            other.StopAllCoroutines();
            if (other.gameObject.activeSelf)
            {
                other.StartCoroutine(other.AutoScroll());
            }
        }
    }

    void OnDisable()
    {
        ButtonOnclick.onClick.RemoveAllListeners();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// Waits for HallView, giving up once more than 3 s of frame time has passed. Every other item
    /// under the same parent becomes other, so with several siblings the last one found wins.
    /// </summary>
    IEnumerator Init()
    {
        float time = 0;
        while(GameController.Instance.GetPage<HallInterface.HallView>()==null)
        {
            if(time>3)
            {
                yield break;
            }
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        gameInfo = GameController.Instance.GetPage<HallInterface.HallView>().gameListManager.RecommendGame;
        if(gameInfo==null||gameInfo.Count==0)
        {
            yield break;
        }
        HallRecommendItem[] list = transform.parent.GetComponentsInChildren<HallRecommendItem>();
        for(int i=0;i<list.Length;i++)
        {
            if(list[i]==this)
            {
                currentId = 0;
                InitByGameInfo(gameInfo[currentId]);
                StartCoroutine(AutoScroll());
            }
            else
            {
                other = list[i];
            }
        }
        if(isMainControl)
        {
            // Paging uses a reversed index, Count - 1 - currentId. With 5 games and currentId 0,
            // both Init and Change get 4.
            paging.Init(gameInfo.Count - 1);
            paging.Change(gameInfo.Count - 1);
        }
    }

    /// <summary>
    /// Adds frame time until 20 s. Then only the main-control item moves forward; the other item's
    /// coroutine just ends.
    /// </summary>
    IEnumerator AutoScroll()
    {
        while(autoScroll<20)
        {
            autoScroll += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        if (isMainControl)
        {
            ShowChange(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Ignored during a drag or before a game is set. It refuses while any download is running or
    /// when the game's bundle is not local; otherwise it selects the game and requests its room
    /// info.
    /// </summary>
    public void OnClick()
    {
        if (isDraging == true)
        {
            return;
        }
        if (selectedGameInfo == null)
        {
            return;
        }
        HallInterface.GameListManager page = GameController.Instance.GetPage<HallInterface.HallView>().gameListManager;
        if (page.isDowning)
        {
            PopMessageView.Instance.ShowPopMessage("游戏正在下载中，请耐心等待");
            return;
        }
        string ab = AssetBundleStr.GetGameResourceBundle(selectedGameInfo.gameId, 0);
        if (!AssetsManager.AssetManager.Instance.CheckLocalAssetExits(ab))
        {
            PopMessageView.Instance.ShowPopMessage("游戏暂未下载，无法进入");
            return;
        }
        page.selectGameInfo = selectedGameInfo;
        page.GameRoomInfoRequest(selectedGameInfo.gameId);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isMoving == true)
        {
            return;
        }
        if (isDraging == true)
        {
            return;
        }
        startPos = eventData.position;
        valueChanged = false;
        isDraging = true;
    }

    /// <summary>
    /// Compares the pointer with the drag start. With startPos.x 100, a pointer at 131 moves next,
    /// one at 69 moves previous, and anything in between does nothing.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (valueChanged || isMoving || !isDraging)
        {
            return;
        }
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


    public void InitByGameInfo(RoomInterface.GameInfo info)
    {
        selectedGameInfo = info;
        transform.Find("ImageGame").GetComponent<Image>().sprite = Content.Utils.GetResourceByPath<Sprite>("Sprites/GameIcon/" + info.gameId+ "_Recommend");
    }

    /// <summary>
    /// Wraps at both ends. With 4 games, next from 3 gives 0 and previous from 0 gives 3.
    /// valueChanged is set before the null check, so even a failed change ends this drag's
    /// handling.
    /// </summary>
    public void ShowChange(bool next)
    {
        valueChanged = true;
        if (other == null)
        {
            return;
        }
        autoScroll = 0;
        other.autoScroll = 0;
        RoomInterface.GameInfo info;
        int index;
        if (next)
        {
            if (gameInfo.Count - 1 == currentId)
            {
                info = gameInfo[0];
                index = 0;
            }
            else
            {
                info = gameInfo[currentId + 1];
                index = currentId + 1;
            }
        }
        else
        {
            if (currentId == 0)
            {
                info = gameInfo[gameInfo.Count - 1];
                index = gameInfo.Count - 1;
            }
            else
            {
                info = gameInfo[currentId - 1];
                index = currentId - 1;
            }
        }
        other.currentId = index;
        other.InitByGameInfo(info);
        other.gameObject.SetActive(true);
        isMoving = true;
        other.isMoving = true;
        // Hands main control to the item being shown, so its auto-scroll and paging take over.
        isMainControl = false;
        other.isMainControl = true;
        // For next, the other item starts 346 to the left and both slide right over 0.6 s. The
        // previous branch mirrors this. On completion this item hides, both unlock, and paging is
        // set from the other item's reversed index.
        if (next)
        {
            other.transform.localPosition = transform.localPosition - Size;
            other.transform.DOLocalMoveX(transform.localPosition.x, 0.6f).SetEase(Ease.InQuad);
            transform.DOLocalMoveX(transform.localPosition.x + Size.x, 0.6f).SetEase(Ease.InQuad).OnComplete(()=> {
                gameObject.SetActive(false);
                isMoving = false;
                other.isMoving = false;
                other.paging.Change(gameInfo.Count - 1-other.currentId);
            });
        }
        else
        {
            other.transform.localPosition = transform.localPosition + Size;
            other.transform.DOLocalMoveX(transform.localPosition.x, 0.6f).SetEase(Ease.InQuad);
            transform.DOLocalMoveX(transform.localPosition.x - Size.x, 0.6f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                gameObject.SetActive(false);
                isMoving = false;
                other.isMoving = false;
                other.paging.Change(gameInfo.Count - 1 - other.currentId);
            });
        }
    }

}
