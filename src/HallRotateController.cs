/*
 * Runs an eight-segment prize wheel: InitRotate fills the segments with amounts, the start button
 * sends a sign request, and the sign-result event picks the winning segment, credits the reward
 * and switches Update from the idle light spin to spinning. PanRotation speeds the wheel up, slows
 * it as circleCount reaches 2 and 3, snaps it onto the winning angle and hands over to
 * PanRotationEnd, which shows the outcome once. panRotState is the shared state that orders these
 * steps. A coin animation that flies coins to the gold counter ends by destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using EventHandleModel;
using System.Collections.Generic;
using System;
using Tools;

/// <summary>
/// 转盘抽奖
/// </summary>
public class HallRotateController : MonoBehaviour
{    
    private Button startBtn;
    private Button closeBtn;
    private Transform rotate_Pan;  //转盘
    private Transform rotate_Light; //奖品光
    private Transform lightTop;
    private Transform lightButtom;

    /// <summary>
    /// One image and one label per wheel segment, Part0 to Part7 under Rotate_Pan; InitRotate
    /// writes into these by index.
    /// </summary>
    private Image[] partImg = new Image[8];
    private Text[] partText = new Text[8];

    private float minSpeed = 50;
    private float maxSpeed = 500;
    private float valPartIndex = 3;
    private float rotateSpeed; //转盘转速
    private float panCurTime;  //自转持续时间
    private float panCurTime1; //自转持续时间1
    private int curPartIndex;   //中奖位置
    private int IsBack;
    private float desAngle;
    /// <summary>
    /// Drives Update: 1 idle light spin, 2 wheel spinning, 3 nothing, 4 show result, then 5 where
    /// nothing runs.
    /// </summary>
    private int panRotState = 1;
    private Sprite CoinSprite;  //金币图片
    /// <summary>
    /// Prize amounts per segment as passed to InitRotate; the result index from the sign event
    /// indexes into it.
    /// </summary>
    private int[] MoneyMount;
    private bool IsStart;

    private float lastAngle;
    /// <summary>
    /// Read by PanRotation as the number of turns made; deceleration starts at 2 and the stop
    /// search at 3.
    /// </summary>
    [HideInInspector]
    public int circleCount;

    private float lightSpeed;
    private bool isSuccess;
    /// <summary>
    /// Result code from the sign event; 1 shows the win message, anything else the failure message.
    /// </summary>
    private int signRs;

    /// <summary>
    /// 最终奖励
    /// </summary>
    public int GetReward {get;private set;}

    List<RectTransform> CoinList = new List<RectTransform>();
    /// <summary>
    /// One coin stands for 100 and one batch holds up to 5 coins, so a full batch is worth 500.
    /// </summary>
    private int perCoin = 5;
    private int coinMoney = 100;
    private int CoinLast;
    private int CoinCount;

    void Awake()
    {
        CoinSprite = Tools.HNSingleton<ResourceCacheManager>.Instance.GetSprite("Coin","hall/others");
        FindChild();
        // Registered here so the result event can arrive as soon as the panel exists; OnDestroy
        // removes it.
        AddEventListen();
    }

    void FindChild()
    {
        rotate_Light = this.transform.Find("Rotate_Light");
        lightTop = rotate_Light.Find("LightTop");
        lightButtom = rotate_Light.Find("LightButtom");
        rotate_Pan = this.transform.Find("Rotate_Pan");
        startBtn = this.transform.Find("Button").GetComponent<Button>();
        closeBtn = this.transform.Find("Close").GetComponent<Button>();
        for (int i = 0; i < partImg.Length; i++)
        {
            partImg[i] = this.transform.Find("Rotate_Pan/Part/Part" + i + "/Image").GetComponent<Image>();
            partText[i] = this.transform.Find("Rotate_Pan/Part/Part" + i + "/Text").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Must run before the sign result arrives, since HandlerSignEvent reads MoneyMount; PartMount
    /// may hold at most eight entries, one per segment. The panel scales to full size over one
    /// second.
    /// </summary>
    public void InitRotate(int[] PartMount)
    {
        transform.DOScale(Vector3.one,1f);
        MoneyMount = PartMount;
        int[] id = GetSpriteId(PartMount);
        for (int i = 0; i < id.Length; i++)
        {
            // Sprite choice follows the rank of the amount, so larger prizes get higher-numbered
            // images.
            partImg[i].sprite = Tools.HNSingleton <ResourceCacheManager >.Instance.GetSprite("rotateImg" + id[i],"hall/others");
            partText[i].text = PartMount[i].ToString();
        }
    }

    /// <summary>
    /// Maps each amount to its rank among the distinct amounts sorted ascending. Example: {200, 50,
    /// 200, 1000} gives distinct {50, 200, 1000} and ids {1, 0, 1, 2}.
    /// </summary>
    int[] GetSpriteId(int[] moneyList)
    {
        int[] id = new int[moneyList.Length];
        List<int> money = new List<int>();
        for (int i = 0; i < moneyList.Length; i++)
        {
            if (money.Contains(moneyList[i]))
                continue;
            money.Add(moneyList[i]);
        }

        money.Sort((a,b)=>{
            if(a > b)
                return 1;
            else if(a == b)
                return 0;
            else 
                return -1;
        });

        for (int i = 0; i < id.Length; i++)
        {
            // FindIndex always finds a match, because every amount was added to the list above.
            id[i] = money.FindIndex((o) => { return o == moneyList[i]; });
        }

        return id;
    }

    void Start()
    {
        startBtn.onClick.AddListener(StartRotate);
        closeBtn.onClick.AddListener(OnCJClose);
    }
    #region 抽奖
    void StartRotate()
    {
        // IsStart is only ever set to true, so each panel allows a single draw.
        if (IsStart)
            return;
        // Only sends the request; the wheel stays in state 1 until HandlerSignEvent switches it.
        ClientPlat.PlatFormSocket.Instance.Sign();
        IsStart = true;
        lightButtom.gameObject.SetActive(false);
        lightTop.GetComponent<Image>().color = Color.white;
        rotate_Light.localEulerAngles = Vector3.zero;
        IsBack = 0;
    }

    void InitDesAngle()
    {
        // Segments are 45 degrees apart and the wheel turns toward decreasing angles; index 2
        // gives 360 - 90 = 270.
        desAngle = 360 - curPartIndex * 45;
        panRotState = 2;
    }
    #endregion

    #region 关闭
    public void OnCJClose()
    {
        if (GetReward > 0)
        {
            UpdateMoney();
        }
        // Destroying the object triggers OnDestroy, which clears the hall's window flag and
        // unregisters the event.
        Destroy(this.gameObject);
        Tools.HNSingleton<HNAudioResource>.Instance.PlayUISelect();
        Resources.UnloadUnusedAssets();

    }
    #endregion    

    #region 旋转
    void Update()
    {
        switch (panRotState)
        {
            case 1:
                ShowRotation();
                break;
            case 2:
                PanRotation();
                break;
            case 3:
                break;
            case 4:
                PanRotationEnd();
                break;
        }
    }
    /// <summary>
    /// 等待中奖
    /// </summary>
    void ShowRotation()
    {
        rotate_Light.Rotate(Vector3.forward * -100 * Time.deltaTime);
    }
    /// <summary>
    /// 自转
    /// </summary>
    void PanRotation()
    {
        // Time since spinning began; the first two seconds are the speed-up phase.
        panCurTime += Time.deltaTime;

        if (panCurTime < 2f)
        {
            // Speed grows by 255 degrees per second each second, capped at maxSpeed, which it hits
            // at about 1.96 s.
            rotateSpeed = 255 * panCurTime;
            rotateSpeed = rotateSpeed >= maxSpeed ? maxSpeed : rotateSpeed;
            lightSpeed = rotateSpeed + 150;
        }
        else if (circleCount < 3 && circleCount >= 2)
        {
            // From circleCount 2 the wheel loses 500 degrees per second each second down to
            // minSpeed; after the ramp and below circleCount 2, no branch runs and both speeds
            // hold.
            rotateSpeed -= 500 * Time.deltaTime;
            rotateSpeed = rotateSpeed > minSpeed ? rotateSpeed : minSpeed;
            lightSpeed = rotateSpeed + 150;
        }
        else if (circleCount >= 3)
        {
            // Final phase: speed barely falls, and the wheel creeps on until its angle enters the
            // 5-degree window just below desAngle.
            rotateSpeed -= Time.deltaTime;
            rotateSpeed = rotateSpeed > 0.1f ? rotateSpeed : 0.1f;       
            if (rotate_Pan.localEulerAngles.z > desAngle - 5 && rotate_Pan.localEulerAngles.z <= desAngle)
            {
                rotateSpeed = 0;
                // Snapping lands the winning segment exactly, e.g. at 270 for index 2.
                rotate_Pan.localEulerAngles = new Vector3(0, 0, desAngle);
            }
            // The light must also come within 10 degrees of zero before the result is shown, so
            // the wheel can stop first while the light keeps slowing.
            if (rotateSpeed == 0 && Mathf.Abs(rotate_Light.localEulerAngles.z) < 10)
            {
                lightSpeed = 0;
                rotate_Light.localEulerAngles = Vector3.zero;
                panRotState = 4;
            }
            else if (rotateSpeed == 0)
            {
                lightSpeed -= 200 * Time.deltaTime;
                lightSpeed = lightSpeed > minSpeed ? lightSpeed : minSpeed;                
            }
            else
            {
                lightSpeed = rotateSpeed + 150;
            }
        }

        // Plays a tick each time the wheel has turned 45 degrees, one segment, since the last
        // tick.
        if (Mathf.Abs(rotate_Pan.localEulerAngles.z - lastAngle) >= 45)
        {
            Tools.HNSingleton<HNAudioResource>.Instance.Play("Reel1");
            lastAngle = rotate_Pan.localEulerAngles.z;
        }

        // Negative z rotation matches the descending angles used for desAngle.
        rotate_Pan.Rotate(new Vector3(0, 0, -1) * rotateSpeed * Time.deltaTime);
        rotate_Light.Rotate(new Vector3(0, 0, -1) * lightSpeed * Time.deltaTime);
        Debug.Log(circleCount);
    }

    float Linear(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value);
    }

    /// <summary>
    /// 结束时效果
    /// </summary>
    void PanRotationEnd()
    {
        // Moving to state 5 first makes this run once, as Update has no case for 5.
        panRotState = 5;
        if (signRs == 1)
        {
            isSuccess = true;
            string msg = string.Format("恭喜您中了{0}游戏币", GetReward);
            PopMessageView.Instance.ShowPopMessage(msg, 3f);
            Tools.HNSingleton<HNAudioResource>.Instance.Play("win");
        }
        else
        {
            PopMessageView.Instance.ShowPopMessage("抽奖失败", 5f);
        }
    }

    IEnumerator Hide ()
    {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }
    #endregion

    #region 更新
    void UpdateMoney()
    {        
    }    
    #endregion.

    #region 接受消息
    private void HandlerSignEvent(IEvent evt)
    {
        HallEvent.HNHallSignResultEvent resultEvent = evt as HallEvent.HNHallSignResultEvent;
        // The event carries the segment index, which picks both the reward amount and the stop
        // angle.
        curPartIndex = resultEvent.iGetMoney;
        GetReward = MoneyMount[curPartIndex];
        // Money is credited as soon as the result arrives, before the wheel stops.
        GameController.Instance.UserContent.Detail.Money += GetReward;
        if (HallUI.PersonInfoWindow.Instance != null)
        {
            HallUI.PersonInfoWindow.Instance.UpdateMoneyShow();
        }
        signRs = resultEvent.iRs;
        InitDesAngle();
    }
    #endregion

    #region 获取奖励动画

    void HandleCoin()
    {
        // Splits the reward into batches of 500; 1200 gives CoinLast 200 and CoinCount 2 + 1 = 3,
        // and a zero reward is lifted to one batch.
        int everyzhao = perCoin * coinMoney;
        CoinLast = GetReward % everyzhao;//1000/2000=0(余500)
        CoinCount = GetReward / everyzhao;
        if (CoinLast != 0)
        {
            CoinCount++;
        }
        if (CoinCount < 1)
        {
            CoinCount = 1;
        }
        HNLogger.Log("金币堆数：" + CoinCount);
        HNLogger.Log("最后一堆金币个数:" + CoinLast);
        ShowCion();

    }

    /// <summary>
    /// Shows one batch per call and reschedules itself each second with Invoke until CoinCount
    /// reaches zero; the batch shown when CoinCount is 1 holds the remainder.
    /// </summary>
    void ShowCion()
    {
        int perCount = perCoin;
        if (CoinCount == 0)
            return;
        if (CoinCount == 1)
        {
            if (CoinLast == 0)
            {
                perCount = perCoin;
            }
            else
            {
                // Remainder coins round up: CoinLast 250 gives 2 plus 1, three coins.
                perCount = CoinLast / coinMoney;
                int test = CoinLast % coinMoney;
                if (test != 0)
                {
                    perCount++;
                }
            }
            
        }
        float offectY = UnityEngine.Random.Range(50f, 100f);
        Transform itemGrid = HallUI.PersonInfoWindow.Instance.GoldNumText.rectTransform;
        HNLogger.Log("显示一堆金币:" + perCount);
        for (int i = 0; i < perCount; i++)
        {

            GameObject coinsGo = new GameObject();
            coinsGo.transform.parent = this.transform;
            float _x;
            // The first eight coins alternate around -50 in 60-unit steps: i = 0, 1, 2, 3 give
            // -50, -110, 10, -170.
            if (i <= 7)
            {
                if (i % 2 != 0)
                {
                    _x = -50 - ((i + 1) / 2 * 60);
                }
                else
                {
                    _x = -50 + (i + 1) / 2 * 60;
                }
            }
            else
            {
                _x = UnityEngine.Random.Range(-280, 180);
            }
            coinsGo.transform.localPosition = new Vector3(_x, -220f, 0);
            // Positioned under this panel first, then moved under the gold text with SetParent,
            // which keeps the world position by default.
            coinsGo.transform.SetParent(itemGrid);
            coinsGo.transform.localEulerAngles = Vector3.zero;
            coinsGo.transform.localScale = Vector3.one;
            coinsGo.name = "Ani_Coin" + i;
            coinsGo.AddComponent<UIDepth>().order = 100;
            Image _image = coinsGo.AddComponent<Image>();
            _image.sprite = CoinSprite;
            _image.SetNativeSize();
            RectTransform _rectTrans = _image.rectTransform;
            CoinList.Add(_rectTrans);
            //设置coins的目的位置
            Vector3 desPos = _rectTrans.localPosition;
            Vector3 center = new Vector3(0, offectY, 0);
            Vector3 endPos1 = desPos - center;
            // Timeline: 0.5 s wait, first drop, 0.25 s, second drop, 0.5 s, then the move to the
            // counter; the shrink is inserted at 1 + 1 + 1.25 = 3.25 s, the moment the move
            // starts, and completion fires after a further 1 s.
            Sequence seq = DOTween.Sequence();
            Tweener mt1 = _rectTrans.DOLocalMove(endPos1, 1.0f).SetEase(Ease.OutBounce);
            Vector3 endPos2 = desPos - center * 2;
            Tweener mt2 = _rectTrans.DOLocalMove(endPos2, 1.0f).SetEase(Ease.OutBounce);
            Tweener mt3 = _rectTrans.DOLocalMove(new Vector3(0, 10, 0), 1);
            Tweener mt4 = _rectTrans.DOScale(Vector3.zero, 1);
            seq.AppendInterval(0.5f);
            seq.Append(mt1);
            seq.AppendInterval(0.25f);
            seq.Append(mt2);
            seq.AppendInterval(0.5f);
            seq.Append(mt3);
            seq.Insert(mt1.Duration(true) + mt2.Duration(true) + 1.25f, mt4);
            seq.AppendInterval(1.0f);
            seq.OnComplete(DestoryCoin);

            // Counts running sequences so DestoryCoin knows when the last one finishes.
            countTweenNum++;
        }
        CoinCount--;
        Tools.HNSingleton<HNAudioResource>.Instance.Play("coin");
        Invoke("ShowCion", 1);
    }

    int countTweenNum;
    bool TweenOver = false;
    /// <summary>
    /// Called as each sequence completes; when the count drops to zero OnComplete runs, and
    /// TweenOver stops it from running again.
    /// </summary>
    void DestoryCoin()
    {
        countTweenNum--;
        if (countTweenNum <= 0)
        {
            if (TweenOver)
            {
                return;
            }
            TweenOver = false;
            OnComplete();
            TweenOver = true;
        }
    }

    void OnComplete()
    {

        // Unity's overloaded equality treats a destroyed component as null, so this skips the work
        // once the panel is gone.
        if (this == null)
        {
            return;
        }

        HNLogger.Log("Step0");
        HNLogger.Log("UserInfo" + GameController.Instance.UserContent.Detail);
        UpdateMoney();
        HNLogger.Log("Step2");
        for (int i = 0; i < CoinList.Count; i++)
        {
            Transform _rectTran = CoinList[i];
            if (_rectTran != null)
            {
                Destroy(CoinList[i].gameObject);
            }

        }
        HNLogger.Log("Step3");
        Tools.HNBehaviourSingleton<HNAudioManager>.Instance.StopMusic("coin");
        Destroy(this.gameObject);

    }

    #endregion

    #region EventCenter
    void AddEventListen()
    {
        Tools.HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent, false);
    }


    void RemoveEventListen()
    {
        if (Tools.HNBehaviourSingleton<EventCenter>.Instance != null)
        {
            Tools.HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent);
        }
    }
    #endregion

    void OnDestroy()
    {
        if (HallUI.HallUIControl.Instance != null)
        {
            HallUI.HallUIControl.Instance.OnPropWindow = false;
        }
        // Removing the listener stops the event center from calling back into a destroyed panel.
        RemoveEventListen();
    }
}
