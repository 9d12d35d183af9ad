/*
 * Scrolls notice text across a banner while the game is in the hall, a room or a game, and hides
 * the banner otherwise. Notices come from two sources. A list set through SetHttpNotice is
 * requested once after the first showing state and then every 300 seconds. Win broadcasts arrive
 * as hall events and are formatted into rich text. Update moves pending broadcasts into a single
 * play queue, mixing in one list notice on some batches. Play shows the queue head, and DoMove
 * slides it for up to 20 seconds before dequeuing it and starting the next; isShowing keeps one
 * scroll running at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using EventHandleModel;
using ClientPlat;
using Common;
using CellInteraction;
using Tools;

public class MarqueeView : UIPageBase
{
    private Queue<NoticeItem> playList;
    public bool isShowing;
    bool firstInit;
    List<NoticeItem> httpNotice;
    Queue<NoticeItem> tcpNotice;
    Transform panel;
    Text showText;
    int currentHttpIndex = 0;
    public static MarqueeView Instance = null;
    public PopWindowContent _Content;

    /// <summary>
    /// Reading returns the current index and then advances it, wrapping to 0 once it reaches the
    /// list count. Example with 3 notices: successive reads give 0, 1, 2, 0. Every read therefore
    /// moves the cursor.
    /// </summary>
    public int CurrentHttpIndex
    {
        get
        {
            var index = currentHttpIndex;
            ++currentHttpIndex;

            if (null != httpNotice && currentHttpIndex >= httpNotice.Count)
            {
                currentHttpIndex = 0;
            }
            return index;
        }

        set
        {
            currentHttpIndex = value;
        }
    }

    protected override void GameObjectBind()
    {
        base.GameObjectBind();
        panel = Bind<Transform>("Panel");
        showText = Bind<Text>("Panel/Mask/Root/Text");
        playList = new Queue<NoticeItem>();
        httpNotice = new List<NoticeItem>();
        tcpNotice = new Queue<NoticeItem>();
        firstInit = true;
    }

    protected override void Init()
    {
        type = UIType.PopUp;
        uiCollider = UICollider.None;
        mode = UIMode.DoNothing;
    }

    protected override void EventRemove()
    {
        RemoveListenEvent(HallEvent.HNHallEventID.HallRecieveNoticeEvent, EnqueueTcpNotice, false);
    }

    /// <summary>
    /// Subscribes to broadcasts only once a showing state is reached, then requests the list after
    /// a 0.2 second delay.
    /// </summary>
    IEnumerator FirstInHallInit()
    {
        if (!firstInit)
        {
            yield break;
        }
        // Cleared before waiting, so a second start of this coroutine exits at once.
        firstInit = false;
        while (!InShowState())
        {
            yield return new WaitForEndOfFrame();
        }
        AddListenEvent(HallEvent.HNHallEventID.HallRecieveNoticeEvent, EnqueueTcpNotice, false);
        yield return new WaitForSeconds(0.2f);
        _Content.RequestNotice();
    }

    void Start()
    {
        StartCoroutine(FirstInHallInit());
        StartCoroutine(OnHttpNoticeRefresh());
    }

    IEnumerator OnHttpNoticeRefresh()
    {
        // Runs until the state becomes QuitGame; the first refresh comes 300 seconds after Start,
        // not immediately.
        while (GameController.Status.RunningState != BLMGameRunState.QuitGame)
        {
            yield return new WaitForSeconds(300);
            _Content.RequestNotice();
        }
    }

    void Update()
    {
        // Hiding the panel deactivates the text beneath it, which ends a running DoMove loop
        // early; that item is then dequeued without finishing its scroll.
        if (!InShowState())
        {
            if (panel.gameObject.activeSelf)
            {
                panel.gameObject.SetActive(false);
            }

            return;
        }

        // While a notice scrolls nothing new is queued; broadcasts gather in tcpNotice until the
        // current item ends.
        if (isShowing)
        {
            return;
        }
        EnqueuePlayList();
        Play();
    }
    
    bool InShowState()
    {
        return GameController.Status.RunningState == BLMGameRunState.InHall ||
            GameController.Status.RunningState == BLMGameRunState.InRoom ||
            GameController.Status.RunningState == BLMGameRunState.InGame;
    }

    /// <summary>
    /// Replaces the stored list and also queues each new item to play once at once, apart from the
    /// later interleaving done by EnqueuePlayList.
    /// </summary>
    public void SetHttpNotice(List<NoticeItem> values)
    {
        if (null == httpNotice)
        {
            httpNotice = new List<NoticeItem>();
        }

        httpNotice.Clear();
        httpNotice.AddRange(values);

        foreach (var item in httpNotice)
        {
            playList.Enqueue(item);
        }
    }

    /// <summary>
    /// Counts batches moved by EnqueuePlayList, not single notices; it decides when a list notice
    /// is mixed in.
    /// </summary>
    int enqueueTcpNoticeCount = 0;
    public void EnqueueTcpNotice(IEvent evt)
    {
        GameRecordData data = (evt as HallEvent.RecieveNoticeEvent).data;
        StringBuilder sb = new StringBuilder();
        // Nickname, room name and description are converted from sbyte arrays. The multiplier,
        // target name and money segments are appended only when they are non-zero, non-empty and
        // positive respectively.
        sb.AppendFormat("恭喜<color=#84baff>{0}</color>,在<color=#ca7ef5>{1}</color>{2}", HNNetToolKit.Instance.SbyteArrayToString(data.szNickName), HNNetToolKit.Instance.SbyteArrayToString(data.szRoomName), HNNetToolKit.Instance.SbyteArrayToString(data.szOperDesc));

        if (data.iMultiple != 0)
        {
            sb.AppendFormat("<color=#f5f17e>{0}</color>倍", data.iMultiple.ToString());            
        }

        var szTargetName = HNNetToolKit.Instance.SbyteArrayToString(data.szTargetName);
        if (!string.IsNullOrEmpty(szTargetName))
        {
            sb.Append("<color=#f5f17e>" + szTargetName + "</color>");
        }

        if (data.iMoney > 0)
        {
            sb.AppendFormat(",获得<color=#f5f17e>{0}</color>金币", data.iMoney.ToString());
        }

        var item = new NoticeItem();
        item.id = data.id;
        item.content = sb.ToString();

        tcpNotice.Enqueue(item);
    }

    void EnqueuePlayList()
    {
        // With no pending broadcast nothing is queued, so list notices are interleaved only
        // alongside broadcasts.
        if (tcpNotice.Count == 0)
        {
            return;
        }

        // One list notice goes ahead of every fifth batch, counting from the first: batches 0, 5,
        // 10 and so on. The bounds check covers a list that shrank after the index was advanced.
        if (enqueueTcpNoticeCount % 5 == 0 && null != httpNotice && httpNotice.Count != 0)
        {
            var index = CurrentHttpIndex;
            if(index >= httpNotice.Count)
            {
                index = 0;
            }
            playList.Enqueue(httpNotice[index]);
        }

        while (null != tcpNotice && tcpNotice.Count != 0)
        {
            playList.Enqueue(tcpNotice.Dequeue());
        }

        ++enqueueTcpNoticeCount;

        // Update calls Play again right after this; once this call has set isShowing, that second
        // call returns at once.
        Play();

    }

    public void Play()
    {
        // An empty queue hides the banner; this is also where the chain of Play calls from DoMove
        // stops.
        if (null == playList || playList.Count == 0)
        {
            panel.gameObject.SetActive(false);
            return;
        }

        if (isShowing)
        {
            return;
        }
        panel.gameObject.SetActive(true);

        // The item is only peeked; DoMove removes it when scrolling ends, so the queue head is the
        // notice on screen.
        string playText = playList.Peek().content;

        // Starts the text container 1000 units to the right; DoMove moves it left by 100 units per
        // second, reaching -1000 after 20 seconds.
        showText.transform.parent.localPosition = new Vector3(1000, 0);
        showText.text = playText;
        isShowing = true;
        StartCoroutine(DoMove());
    }

    IEnumerator DoMove()
    {
        float time = 0;
        while (time < 20 && showText.isActiveAndEnabled)
        {
            showText.transform.parent.localPosition = new Vector3(1000 - time * 100, 0);
            time += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        playList.Dequeue();
        isShowing = false;
        Play();
    }
}
