/*
 * Drives one player's seat at the table. It shows the seat's money, name and bullet multiplier,
 * sets its cannon's gun type, pops up win tips and prize numbers, and shows the fish this seat's
 * cannon has locked. Money mirrors GameConfig.fish_score[index], and killFishMessage[index] counts
 * pending kill payouts, which decides when the shown figure is replaced by the stored one. The
 * multiplier steps by stepMul and wraps between minMul and maxMul.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Tools;

namespace BelveNia{
    /// <summary>
    /// 射击控制端
    /// </summary>
    public class ShootPlatform : MonoBehaviour {
        public Connon connon;
        public Transform connonList;
        public Text moneyLabel;
        public Text UserNameLabel;

        /// <summary>
        /// Seat slot used to index the GameConfig arrays and to compare against the local player's
        /// logic seat.
        /// </summary>
        public int index;

        public int bullet_mulriple = 10;

        /// <summary>
        /// Starts at 0, so PlusBullet and MinusBullet change nothing until it is set.
        /// </summary>
        public static int stepMul = 0;

        public static int maxMul = 1000;
        public static int minMul = 10;


        public Transform prizeTF;
        public Text prizeNum;

        private Transform lockedFishUI;
        public Transform superPower;

        public Text multipleText;

        /// <summary>
        /// Assigned in Start, so with several platforms it refers to whichever started last.
        /// </summary>
        public static ShootPlatform instance;

        public void OnEnable()
        {
        if(transform.FindChild("TipText")==null)
            {
                Debug.Log("null!" + transform);
                Debug.Log(transform.GetChild(transform.childCount-1).gameObject.name);
            }
            else
            {
                // Found once on enable. ShowTip logs and returns while this is missing.
                TipTemplate = transform.FindChild("TipText/Template").GetComponent<Text>();
            }
          
        }

        Text TipTemplate;

        public void ShowTip(long value)
        {
        if(TipTemplate==null)
            {
                Debug.LogError("找不到显示template" + name);
                return;
            }
            // The clone drifts up 25 units over 1 s, fades out during its second half-second and
            // is destroyed at 1 s.
            string str = "+" + UtilsTool.GetMoneyStringByLong(value);
            GameObject go = GameObject.Instantiate(TipTemplate.gameObject);
            go.transform.SetParent(TipTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            GameObject.Destroy(go,1);
            go.transform.DOLocalMoveY(25, 1);
            go.GetComponent<Text>().text = str;
            go.GetComponent<Text>().DOFade(0, 0.5f).SetDelay(0.5f);

        }



        public long currentMonoey;
        #region MonoBehaviour

        void Start () 
        {
            lockedFishUI = transform.Find("lockFish");
            SetMulitple(minMul);
            instance = this;
        }

        public void InitData() {
            // Only a multiplier of 0 is reset to minMul and the gun refreshed. Any other value is
            // kept.
            if(bullet_mulriple != 0) {
                return;
            }
            SetMulitple(minMul);
            SetGun(minMul);

        }

        #endregion

        #region 初始位置
        void SetPos(int index)
        {
            // Anchors to the world point under the screen's bottom-left corner, then shifts 2
            // right and 0.2 up, with local z set to 0.
            Vector3 pos = FishGameUI.instance.sceneCamera.ScreenToWorldPoint(new Vector2(0, 0));
            transform.position = pos;
            transform.localPosition = new Vector3(transform.localPosition.x + 2f, transform.localPosition.y + 0.2f, 0);
        }
        #endregion

        #region 玩家UI

        public void SetMoney(long money)
        {
            currentMonoey = money;
            moneyLabel.text = currentMonoey+"";
        }

        public void SetUserName(int seatID) {
            UserNameLabel.text = GameLogicTable.Instance.GetUserNickNameBySeatID(seatID);
        }

        /// <summary>
        /// Subtracts locally without touching fish_score. With current 1000, fish_score 1000 and a
        /// spend of 10, the label shows 990 while killFishMessage[index] &gt; 0, otherwise 1000.
        /// </summary>
        public void ReduceAndSyncMoney(int money)
        {
            currentMonoey -= money;
            if (GameConfig.Instance.killFishMessage[index] <= 0)
            {
                GameConfig.Instance.killFishMessage[index] = 0;
                if (GameConfig.Instance.fish_score[index] != currentMonoey)
                {
                    currentMonoey = GameConfig.Instance.fish_score[index];
                }
            }
            moneyLabel.text = currentMonoey+"";
        }

        public long GetCurrentMoney() {
            return currentMonoey;
        }

        /// <summary>
        /// Starts from the stored fish_score, dropping any local difference, and subtracts from
        /// both so they stay equal.
        /// </summary>
        public void ReduceMoney(int money)
        {
            currentMonoey = GameConfig.Instance.fish_score[index];
            currentMonoey -= money;
            GameConfig.Instance.fish_score[index] -= money;
            moneyLabel.text = currentMonoey + "";

        }

        /// <summary>
        /// Adds to fish_score and counts one pending payout off. The count is clamped at 0, so it
        /// never goes negative across calls.
        /// </summary>
        public void AddMoney(long money)
        {
            currentMonoey = GameConfig.Instance.fish_score[index];
            currentMonoey += money;
            GameConfig.Instance.fish_score[index] += money;

            //程序内部的分数下发
            GameConfig.Instance.killFishMessage[index]--;
            if (GameConfig.Instance.killFishMessage[index] <= 0)
            {
                GameConfig.Instance.killFishMessage[index] = 0;
                if (GameConfig.Instance.fish_score[index] != currentMonoey)
                {
                    currentMonoey = GameConfig.Instance.fish_score[index];
                }
            }
            moneyLabel.text = currentMonoey + "";
        }
        #endregion

        #region 幸运转轮

        /// <summary>
        /// Turning the panel off first means a prize that arrives while it is showing re-runs
        /// OnEnable on its components instead of only changing the number.
        /// </summary>
        public void ShowRatoteLunYellow(long money)
        {
            if (prizeTF.gameObject.activeSelf)
            {
                prizeTF.gameObject.SetActive(false);
            }
            prizeTF.gameObject.SetActive(true);
            prizeNum.text = money.ToString();
        }
        #endregion

        public void SetSuperPower(bool isShow)
        {
            if(superPower != null)
            {
                superPower.gameObject.SetActive(isShow);
            }
        }

        public void SetMulitple(int multiple)
        {
            bullet_mulriple = multiple;
            multipleText.text = bullet_mulriple.ToString();
        }

        /// <summary>
        /// Returns gun type 1 only at exactly maxMul (1000); every other multiplier gives 0.
        /// </summary>
        public int GetGunTypeByBullet(int mulriple)
        {
            if(mulriple == maxMul) return 1;
            return 0;
        }
        #region 炮管倍数
        /// <summary>
        /// The type is taken from the bullet_mulriple field, not the argument. Image and type are
        /// set together.
        /// </summary>
        public void SetGun(int mulriple) {
            connon.SetGunImg(GetGunTypeByBullet(bullet_mulriple));
            connon.SetGunType(GetGunTypeByBullet(bullet_mulriple));
        }

        /// <summary>
        /// Wraps past the top: with stepMul 10, 1000 becomes 1010 and is reset to 10.
        /// </summary>
        public void PlusBullet() {
            bullet_mulriple += stepMul;
            if (bullet_mulriple > maxMul) {
                bullet_mulriple = minMul;
            }
            multipleText.text = bullet_mulriple.ToString();
            SetGun(bullet_mulriple);
        }

        /// <summary>
        /// Wraps past the bottom: with stepMul 10, 10 becomes 0 and is reset to 1000.
        /// </summary>
        public void MinusBullet() {
            bullet_mulriple -= stepMul;
            if (bullet_mulriple < minMul) {
                bullet_mulriple = maxMul;
            }
            multipleText.text = bullet_mulriple.ToString();
            SetGun(bullet_mulriple);
        }

        /// <summary>
        /// 开启倍数加减框
        /// </summary>
        public void OpenMulripleButton() {
            transform.Find("mulripleBut").gameObject.SetActive(true);
        }
#endregion

        /// <summary>
        /// 显示自己锁定的鱼
        /// </summary>
        /// <param name="type">锁定的鱼的类型</param>
        /// <param name="atType">如果是30号鱼,需要的附属类型</param>
        public void SetLockedFish(int type,int atType = 0) {
            // Only the local player's seat shows a locked-fish panel.
            if(index != GameLogicTable.Instance.myInfo.LogicSeat) {
                return;
            }
            foreach(Transform tf in lockedFishUI.Find("fish")) {
                // The previous icon is destroyed outright, not returned to FishFactory.
                Destroy(tf.gameObject);
            }
            Fish fish;
            // Type 30 is built from atType's model and tinted red here, because the icon is
            // created with atType as its kind and SetRedFish never sees 30.
            if(type == 30) {
                fish = Fish.GetInstance(0,atType,lockedFishUI.position,0,lockedFishUI.Find("fish"));
                fish.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }else {
                fish = Fish.GetInstance(0,type,lockedFishUI.position,0,lockedFishUI.Find("fish"));
            }
            fish.transform.localPosition = Vector3.zero;
            // Flat on x and enlarged on y and z, (1, 40, 40) with the default lockFishSize.
            // Sorting is raised by 8 below so the icon draws over the panel.
            fish.transform.localScale = new Vector3 (1,fish.lockFishSize,fish.lockFishSize);
            fish.transform.localEulerAngles = Vector3.zero;
            lockedFishUI.gameObject.SetActive(true);
            var renders = fish.GetComponentsInChildren<SpriteRenderer>();
            foreach(var re in renders)
            {
                re.sortingOrder += 8;
            }
            // Polls every 0.1 s until the cannon's lock is gone.
            InvokeRepeating("checkLockFish",0.1f,0.1f);
        }

        /// <summary>
        /// Hides the icon and stops polling once connon.lockFish is null. On every tick the whole
        /// panel's visibility follows FishManager.instance.lockedFish.
        /// </summary>
        public void checkLockFish() {
            if(connon.lockFish == null) {
                lockedFishUI.Find("fish").gameObject.SetActive(false);
                CancelInvoke("checkLockFish");
            }else {
                lockedFishUI.Find("fish").gameObject.SetActive(true);
            }
            lockedFishUI.gameObject.SetActive(FishManager.instance.lockedFish);
        }
    }
}
