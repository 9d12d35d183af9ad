/*
 * Drives one seat's cannon platform UI: the balance and name labels, the bullet multiple, gun
 * type, tip popups and the locked-fish preview. The multiple steps by bullteOffset between minMul
 * and maxMul and wraps at both ends; the gun type is 1 only at maxMul. The displayed balance is
 * kept locally in currentMonoey. When this seat's GameConfig.killFishMessage counter is zero or
 * below, the balance is replaced by GameConfig.fish_score for the seat.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;
namespace EastSeaCatching
{
    public class ShootPlatform : MonoBehaviour
    {
        public Connon connon;
        public Transform connonList;
        public Text moneyLabel;
        public Text UserNameLabel;
        public int index;

        public Transform prizeTF;
        public Text prizeNum;
        public int bullet_mulriple = 10;

        private Transform lockedFishUI;

        public Transform superPower;

        public Text multipleText;
        /// <summary>
        /// Every platform's Start overwrites this field, so it refers to whichever platform started
        /// last.
        /// </summary>
        public static ShootPlatform instance;
        /// <summary>
        /// maxMul, minMul and bullteOffset are static, so every platform shares the range 10 to
        /// 1000 in steps of 10.
        /// </summary>
        public static int maxMul = 1000;
        public static int minMul = 10;


        public static int bullteOffset = 10;

        /// <summary>
        /// Caches "TipText/Template" for ShowTip. If "TipText" is missing, it logs the name of the
        /// last child, TipTemplate stays null, and ShowTip only logs an error.
        /// </summary>
        public void OnEnable()
        {            
            if (base.transform.FindChild("TipText") == null)
            {
                Debug.Log("null!" + this.transform);
                Debug.Log((transform.GetChild(transform.childCount - 1).gameObject).name);
            }
            else
            {
                TipTemplate = base.transform.FindChild("TipText/Template").GetComponent<Text>();
            }
        }

        private Text TipTemplate;

        /// <summary>
        /// Each call clones the template. The clone floats 25 units up over 1 s, fades during the
        /// second half second, and is destroyed after 1 s.
        /// </summary>
        public void ShowTip(long value)
        {
            if (TipTemplate == null)
            {
                Debug.LogError("找不到显示template" + this.name);
                return;
            }
            string text = "+" + UtilsTool.GetMoneyStringByLong(value);
            GameObject go = Instantiate(TipTemplate.gameObject);
            go.transform.SetParent(TipTemplate.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            Destroy(go, 1);
            go.transform.DOLocalMoveY(25, 1);
            go.GetComponent<Text>().text = text;
            go.GetComponent<Text>().DOFade(0, 0.5f).SetDelay(0.5f);
        }

        void Start()
        {
            lockedFishUI = transform.Find("lockFish");
            // Sets only the multiple; InitData also updates the gun.
            SetMulitple(minMul);
            instance = this;
        }

        public void InitData()
        {
            SetMulitple(minMul);
            SetGun(minMul);
        }

        /// <summary>
        /// Places the platform at the camera's bottom-left screen corner in world space, then
        /// shifts it locally by +2, +0.2 with z set to 0.
        /// </summary>
        void SetPos(int index)
        {
            Vector3 pos;
            pos = FishGameUI.instance.sceneCamera.ScreenToWorldPoint(new Vector2(0, 0));
            transform.position = pos;
            transform.localPosition = new Vector3(transform.localPosition.x + 2, transform.localPosition.y + 0.2f, 0);
        }

        /// <summary>
        /// Local running balance shown in moneyLabel.
        /// </summary>
        long currentMonoey = 0; 
        public void SetMoney(long money)
        {
            currentMonoey = money;
            moneyLabel.text = currentMonoey + "";
        }

        public void SetTips()
        {
            transform.Find("Tip").gameObject.SetActive(true);
        }

        public void SetUserName(int seatID)
        {
            UserNameLabel.text = GameLogicTable.Instance.GetUserNickNameBySeatID(seatID);
        }

        /// <summary>
        /// Subtracts the cost. If this seat has no pending kill messages, the counter is clamped to
        /// 0 and the balance snaps to fish_score. For example, 1000 − 10 gives 990, but if
        /// fish_score is 995 the label shows 995.
        /// </summary>
        public void ReduceAndSyncMoney(int money)
        {
            currentMonoey -= money;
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

        public long GetCurrentMoney()
        {
            return currentMonoey;
        }

        /// <summary>
        /// Unlike ReduceAndSyncMoney, this never syncs with fish_score.
        /// </summary>
        public void ReduceMoney(int money)
        {
            currentMonoey -= money;
            moneyLabel.text = currentMonoey + "";
        }

        /// <summary>
        /// Decrements this seat's pending-kill counter. With a counter of 2, the first call keeps
        /// the locally summed balance. The second call reaches 0 and replaces the balance with
        /// fish_score.
        /// </summary>
        public void AddMoney(long money)
        {
            currentMonoey += money;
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
        /// Deactivating the prize panel before activating it lets components that react to enabling
        /// start over, even when the panel is already shown.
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

        public void SetSuperPower(bool isShow)
        {
            if (superPower != null)
            {
                superPower.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// Changes only the multiple and its label; the gun is left as it is.
        /// </summary>
        public void SetMulitple(int multiple)
        {
            bullet_mulriple = multiple;
            multipleText.text = bullet_mulriple.ToString();
        }

        /// <summary>
        /// Only the exact value maxMul maps to gun type 1; every other multiple maps to 0.
        /// </summary>
        public int GetGunTypeByBullet(int mulriple)
        {
            if (mulriple == maxMul)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The gun image and type come from the bullet_mulriple field, so set the field before
        /// calling this.
        /// </summary>
        public void SetGun(int mulriple)
        {
            connon.SetGunImg(GetGunTypeByBullet(bullet_mulriple));
            connon.SetGunType(GetGunTypeByBullet(bullet_mulriple));
        }

        /// <summary>
        /// 增加炮弹
        /// </summary>
        public void PlusBullet()
        {
            // Wraps upward: 1000 + 10 = 1010 exceeds maxMul, so the multiple goes back to 10.
            bullet_mulriple += bullteOffset;
            if (bullet_mulriple > maxMul)
            {
                bullet_mulriple = minMul;
            }
            multipleText.text = bullet_mulriple.ToString();
            SetGun(bullet_mulriple);
        }

        /// <summary>
        /// 减小炮弹
        /// </summary>
        public void MinusBullet()
        {
            // Wraps downward: 10 − 10 = 0 is below minMul, so the multiple jumps to 1000.
            bullet_mulriple -= bullteOffset;
            if (bullet_mulriple < minMul)
            {
                bullet_mulriple = maxMul;
            }
            multipleText.text = bullet_mulriple.ToString();

            SetGun(bullet_mulriple);
        }

        public void MaxBullet()
        {
            bullet_mulriple = maxMul;
            multipleText.text = bullet_mulriple.ToString();
            int type = GetGunTypeByBullet(bullet_mulriple);
            connon.SetGunImg(type);
            connon.SetGunType(type);
        }

        public void OpenMulripleButton()
        {
            transform.Find("mulripleBut").gameObject.SetActive(true);
        }

        /// <summary>
        /// Replaces the preview under "lockFish/fish" with a new copy of the targeted kind, using
        /// id 0. A FISH_TIAN_YU target spawns atType and tints it red. Old previews are destroyed,
        /// not pooled. Polling with checkLockFish then starts.
        /// </summary>
        public void SetLockedFish(int type,int atType = 0)
        {
            foreach (Transform item in lockedFishUI.Find("fish"))
            {
                Destroy(item.gameObject);
            }

            Fish f;
            if (type == (int)FishType.FISH_TIAN_YU)
            {
                f = Fish.GetInstance(0, atType, lockedFishUI.position,0, lockedFishUI.Find("fish"));
                f.transform.Find("obj").GetComponent<SpriteRenderer>().color = Color.red;
            }
            else
                f = Fish.GetInstance(0, type, lockedFishUI.position,0, lockedFishUI.Find("fish"));

            f.transform.localPosition = Vector3.zero;
            // Scales y and z by the fish's lockFishSize while x stays at 1.
            f.transform.localScale = new Vector3(1, f.lockFishSize, f.lockFishSize);
            f.transform.localEulerAngles = Vector3.zero;
            lockedFishUI.gameObject.SetActive(true);
            SpriteRenderer[] renders = f.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer TempRenderer in renders)
            {
                // Raises each preview sprite's sorting order by 8 above its prefab value.
                TempRenderer.sortingOrder = TempRenderer.sortingOrder + 8;
            }

            this.InvokeRepeating("checkLockFish", 0.1f, 0.1f);
        }

        /// <summary>
        /// Acts only on the local player's platform; on other seats it returns at once on every
        /// repeat. The preview hides and polling stops when the cannon has no locked fish. Panel
        /// visibility always follows FishManager.lockedFish.
        /// </summary>
        public void checkLockFish()
        {
            if (index != GameLogicTable.Instance.myInfo.LogicSeat)
            {
                return;
            }

            if (connon.lockFish == null)
            {
                lockedFishUI.Find("fish").gameObject.SetActive(false);
                this.CancelInvoke("checkLockFish");
            }
            else
                lockedFishUI.Find("fish").gameObject.SetActive(true);
            lockedFishUI.gameObject.SetActive(FishManager.instance.lockedFish);
        }
    }
}
