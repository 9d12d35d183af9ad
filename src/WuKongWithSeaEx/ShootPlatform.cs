/*
 * Drives one seat's shooting platform in the UI. It shows the seat's money, nickname and bullet
 * multiple, picks the cannon's gun type from the multiple, floats a gain tip, and previews the
 * fish the local player has locked. Money is kept in currentMonoey but is reconciled against
 * GameConfig.fish_score[index], with killFishMessage[index] acting as a counter that decides when
 * the local value is replaced. Unity calls OnEnable before Start, so the tip template is looked up
 * before the platform sets its starting multiple and registers itself as instance.
 */
using UnityEngine; 
using DG.Tweening;
using Tools;
using UnityEngine.UI;
namespace WuKongWithSeaEx
{
    public class ShootPlatform : MonoBehaviour
    {
        public Connon connon;
        public Transform connonList;
        public Text moneyLabel;
        public Text UserNameLabel;
        public int index = 0;
        /// <summary>
        /// Set in Start, so when several platforms exist it refers to whichever started last.
        /// </summary>
        public static ShootPlatform instance;
        Text TipTemplate;
        Transform lockedFishUI;                                                      //当前锁定的鱼
        public Transform superPower;                                                 //超级炮不显示
        public long currentMonoey;
        public int bullet_mulriple = 10;                                             //子弹倍数
        public Text multipleText;                                                    //倍数显示

        /// <summary>
        /// Bounds and step used by PlusBullet and MinusBullet; the gun type switches at maxMul / 2
        /// = 500.
        /// </summary>
        public static int maxMul = 1000;
        public static int minMul = 10;
        public static int mulStep = 100;

        public void OnEnable()
        {
            // Without a TipText child, this logs the platform and its last child's name, and
            // TipTemplate stays null, so ShowTip returns early.
            if (transform.FindChild("TipText") == null)
            {
                Debug.Log("null!" + transform);
                Debug.Log(transform.GetChild(transform.childCount - 1).gameObject.name);
            }
            else
            {
                TipTemplate = transform.FindChild("TipText/Template").GetComponent<Text>();
            }
        }

        private void Start()
        {
            lockedFishUI = transform.Find("lockFish");
            SetMulitple(minMul);
            instance = this;
        }

        /// <summary>
        /// Spawns a copy of the template at its parent's origin. The copy rises 25 local units over
        /// 1 s, fades during the second half, and is destroyed after 1 s. A value of 500 shows as
        /// "+" followed by UtilsTool.GetMoneyStringByLong(500).
        /// </summary>
        public void ShowTip(long value)
        {
            if (TipTemplate == null)
            {
                Debug.LogError("找不到显示template" + name);
                return;
            }
            string moneyStr = "+" + UtilsTool.GetMoneyStringByLong(value);
            
            GameObject tip = GameObject.Instantiate(TipTemplate.gameObject) as GameObject;
            tip.transform.SetParent(TipTemplate.transform.parent);
            tip.transform.localScale = Vector3.one;
            tip.transform.localPosition = Vector3.zero;
            tip.SetActive(true);
            GameObject.Destroy(tip, 1.0f);
            tip.transform.DOLocalMoveY(25, 1);
            tip.GetComponent<Text>().text = moneyStr;
            tip.GetComponent<Text>().DOFade(0, 0.5f).SetDelay(0.5f);
        }

        public void InitData()
        {
            // SetMulitple only changes the label, so SetGun is called separately to match the
            // cannon to minMul (10 gives gun type 0).
            SetMulitple(minMul);
            SetGun(minMul);
        }

        void SetPos(int index)
        {
            // Places the platform at the world point under the screen's bottom-left corner as seen
            // by the scene camera, then shifts it by (2, 0.2) locally and sets z to 0.
            Vector2 v = new Vector2(0, 0);
            Vector3 v3 = FishGameUI.instance.sceneCamera.ScreenToWorldPoint(v);
            transform.position = v3;
            transform.localPosition = new Vector3(transform.localPosition.x + 2, transform.localPosition.y + 0.2f, 0);
        }

        /// <summary>
        /// 设置钱数（自己）
        /// </summary>
        /// <param name="money"></param>
        public void SetMoney(long money)
        {
            // Overwrites only the local value and label; fish_score in GameConfig is not changed.
            currentMonoey = money;
            moneyLabel.text = currentMonoey + "";
        }

        public void SetSuperPower(bool isShow)
        {
            if (superPower != null)
            {
                superPower.gameObject.SetActive(isShow);
            }
        }

        public void SetUserName(int seatID)
        {
            UserNameLabel.text = GameLogicTable.Instance.GetUserNickNameBySeatID(seatID);
        }

        /// <summary>
        /// Subtracts locally first. When killFishMessage[index] is 0 or less, it is clamped to 0
        /// and the shown value is replaced by fish_score[index], so the subtraction stays visible
        /// only while that counter is positive. Example: 1000 minus 10 with a zero counter and
        /// fish_score 980 shows 980.
        /// </summary>
        public void ReduceAndSyncMoney(int money)
        {
            currentMonoey -= money;
            if (HNSingleton<GameConfig>.Instance.killFishMessage[index] <= 0)
            {
                HNSingleton<GameConfig>.Instance.killFishMessage[index] = 0;
                if (HNSingleton<GameConfig>.Instance.fish_score[index] != currentMonoey)
                {
                    currentMonoey =HNSingleton<GameConfig>.Instance.fish_score[index];
                   }
              }
            moneyLabel.text = currentMonoey + "";
        }

        public long GetCurrentMoney()
        {
            return currentMonoey;
        }

        /// <summary>
        /// Reads fish_score[index] first, then subtracts from both it and the local copy so they
        /// stay equal: fish_score 500 and money 10 give 490 in both.
        /// </summary>
        public void ReduceMoney(int money)
        {
            currentMonoey =HNSingleton< GameConfig >.Instance.fish_score[index];
            currentMonoey -= money;
            HNSingleton<GameConfig>.Instance.fish_score[index] -= money;
            moneyLabel.text = currentMonoey + "";
        }

        /// <summary>
        /// Displays fish_score[index] and counts one killFishMessage down, clamping it at 0.
        /// </summary>
        public void AddMoney(long money)
        {
            currentMonoey = HNSingleton<GameConfig>.Instance.fish_score[index];
            HNSingleton<GameConfig>.Instance.killFishMessage[index]--;

            if (HNSingleton<GameConfig>.Instance.killFishMessage[index] <= 0)
            {
                HNSingleton<GameConfig>.Instance.killFishMessage[index] = 0;
                if (HNSingleton<GameConfig>.Instance.fish_score[index] != currentMonoey)
                {
                    currentMonoey = HNSingleton<GameConfig>.Instance.fish_score[index];
                }
            }

            moneyLabel.text = currentMonoey + "";
        }

        /// <summary>
        /// Updates only the value and label; the cannon's gun is left as it was.
        /// </summary>
        public void SetMulitple(int multiple)
        {
            bullet_mulriple = multiple;
            multipleText.text = bullet_mulriple.ToString();
        }

        /// <summary>
        /// 根据子弹算出炮台
        /// </summary>
        /// <param name="mulriple"></param>
        /// <returns></returns>
        public int GetGunTypeByBullet(int mulriple)
        {
            // With maxMul 1000, a multiple of 500 or more gives 1 and 490 gives 0.
            if (mulriple >= maxMul / 2)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        public void SetGun(int bullet_mulriple)
        {
            connon.SetGunImg(GetGunTypeByBullet(bullet_mulriple));
            connon.SetGunType(GetGunTypeByBullet(bullet_mulriple));
        }
        /// <summary>
        /// Steps up by 100 and wraps to minMul past maxMul: 10, 110 and so on to 910, then 1010
        /// wraps to 10. Unlike SetMulitple, this also updates the gun.
        /// </summary>
        public void PlusBullet()
        {
            bullet_mulriple += mulStep;
            if (bullet_mulriple > maxMul)
            {
                bullet_mulriple = minMul;
            }
            multipleText.text = bullet_mulriple.ToString();
            SetGun(bullet_mulriple);
        }

        /// <summary>
        /// Steps down by 100 and wraps to maxMul below minMul: 10 goes to 1000, then 900 down to
        /// 100, and 100 minus 100 = 0 wraps to 1000 again.
        /// </summary>
        public void MinusBullet()
        {
            bullet_mulriple -= mulStep;
            if (bullet_mulriple < minMul)
            {
                bullet_mulriple = maxMul;
            }
            multipleText.text = bullet_mulriple.ToString();
            SetGun(bullet_mulriple);
        }

        public void OpenMulripleButton()
        {
            transform.Find("mulripleBut").gameObject.SetActive(true);
        }

        /// <summary>
        /// 设置锁定的鱼
        /// </summary>
        /// <param name="type"></param>
        public void SetLockedFish(int type, int atType = 0)
        {
            // Only the platform of the local player's logical seat shows a lock preview.
            if (index != GameLogicTable.Instance.myInfo.LogicSeat)
            {
                return;
            }
            // Unity destroys objects at the end of the frame, so removing the old preview fish
            // does not disturb this loop over the children.
            foreach (Transform tran in lockedFishUI.Find("fish"))
            {
                Destroy(tran.gameObject);
            }
            Fish f;
            // Type 24 gets its obj sprite tinted red; every other type keeps its own colours.
            if (type == 24)
            {
                f = Fish.GetInstance(0, type, lockedFishUI.position, atType, lockedFishUI.Find("fish"));
                if (atType == 6)
                {
                    f.transform.Find("obj").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                }
                else
                {
                    f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
                }
            }
            else
            {
                f = Fish.GetInstance(0, type, lockedFishUI.position, atType, lockedFishUI.Find("fish"));
            }
            f.transform.localPosition = Vector3.zero;
            // Keeps x at 1 and scales y and z by the fish's lockFishSize.
            f.transform.localScale = new Vector3(1, f.lockFishSize, f.lockFishSize);
            f.transform.localEulerAngles = Vector3.zero;
            lockedFishUI.gameObject.SetActive(true);
            SpriteRenderer[] sprs = f.GetComponentsInChildren<SpriteRenderer>();
            foreach(SpriteRenderer spr in sprs)
            {
                // Raises each sprite 8 sorting steps above its own order so the preview draws on
                // top.
                spr.sortingOrder += 8;
            }
            // Starts polling every 0.1 s after a 0.1 s delay; checkLockFish stops it once the lock
            // is gone.
            InvokeRepeating("checkLockFish", 0.1f, 0.1f);
        }

        public void checkLockFish()
        {
            // Hides the preview fish and stops polling once the cannon has no locked fish. The
            // whole panel's visibility follows FishManager.instance.lockedFish on every tick,
            // including the last.
            if (connon.lockFish == null)
            {
                lockedFishUI.Find("fish").gameObject.SetActive(false);
                CancelInvoke("checkLockFish");
            }
            else
            {
                lockedFishUI.Find("fish").gameObject.SetActive(true);
            }
            lockedFishUI.gameObject.SetActive(FishManager.instance.lockedFish);
        }

        public void SetTips()
       {
           // Shows the Tip child; nothing in this class hides it again.
           transform.Find("Tip").gameObject.SetActive(true);
       }

    }
}
