/*
 * Manages the row of six chip buttons and the Repeat button. Clicking a chip stores its index in
 * ChipType, which Forest_BetAnimal reads to price a bet. MoveChip then uses DOTween to raise that
 * chip with the highlight sprite and to drop any chip raised before it. Repeat sets ChipType to 6,
 * bounces its own button, lowers the raised chip and replays the previous bets through PlayerData.
 * UpChipKind remembers which chip is raised between clicks, and InitChipNum labels the chips from
 * iNoteValue.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using DG.Tweening;

namespace Forest
{
    public class Forest_BetButton : Forest_ButtonBindFunction
    {
        public static Forest_BetButton Instance;
        /// <summary>
        /// Every button shares these heights: DownPos is the Repeat button's starting local y, and
        /// UpPos sits MoveDestance above it, for example 0 and 48.
        /// </summary>
        private float UpPos;
        private float DownPos;

        //负责筹码下按钮暂时选中的效果
        public int ChipType = -1;//保存当前筹码类型
        /// <summary>
        /// chipKind is the kind clicked last; UpChipKind is the chip currently raised, or Unknow
        /// when none is.
        /// </summary>
        private ChipKind chipKind = ChipKind.Unknow;
        private ChipKind UpChipKind = ChipKind.Unknow;

        float MoveDestance = 48;
        /// <summary>
        /// MoveChip indexes this array and ChipImage with the ChipKind value cast to int, so it
        /// relies on those enum values to give each button's slot.
        /// </summary>
        Transform[] ChipsPosition = new Transform[7];//保存chip的位置 0-5是筹码 6是重复按钮

        /// <summary>
        /// FindTransform fills only slots 0 to 5; the Repeat button's image is never changed.
        /// </summary>
        Image[] ChipImage = new Image[7];
        private Sprite HighLightSpr;//正在操作的筹码 按下筹码的图片
        private Sprite LowLightSpr;//未操作筹码图片
        
        Text[] ChipNum = new Text[6];
        private bool findChild = false;
        private void Awake()
        {
            Instance = this;
            // DownPos must be read before InitChipsPos, which snaps every button to it.
            DownPos = transform.Find("Repeat").transform.localPosition.y;
            UpPos = DownPos + MoveDestance;
            HighLightSpr = HNSingleton<ResourceCacheManager>.Instance.GetSprite("chip_chosen");
            LowLightSpr = HNSingleton<ResourceCacheManager>.Instance.GetSprite("chip");
            RootUI = this.gameObject;

            // FindTransform fills the arrays that InitChipsPos and MoveChip use, so it must run
            // first.
            FindTransform();
            InitChipsPos();

            BindObjectClick("Chip0", OnChip0ButtonClick);
            BindObjectClick("Chip1", OnChip1ButtonClick);
            BindObjectClick("Chip2", OnChip2ButtonClick);
            BindObjectClick("Chip3", OnChip3ButtonClick);
            BindObjectClick("Chip4", OnChip4ButtonClick);
            BindObjectClick("Chip5", OnChip5ButtonClick);
            BindObjectClick("Repeat", OnReapeatClick);
        }

        private void OnChip0ButtonClick(GameObject go)
        {
            ChipType = 0;
            chipKind = ChipKind.Chip0;
            MoveChip(chipKind);
        }

        private void OnChip1ButtonClick(GameObject go)
        {
            ChipType = 1;
            chipKind = ChipKind.Chip1;
            MoveChip(chipKind);
        }

        private void OnChip2ButtonClick(GameObject go)
        {
            ChipType = 2;
            chipKind = ChipKind.Chip2;
            MoveChip(chipKind);
        }

        private void OnChip3ButtonClick(GameObject go)
        {
            ChipType = 3;
            chipKind = ChipKind.Chip3;
            MoveChip(chipKind);
        }

        private void OnChip4ButtonClick(GameObject go)
        {
            ChipType = 4;
            chipKind = ChipKind.Chip4;
            MoveChip(chipKind);
        }
        private void OnChip5ButtonClick(GameObject go)
        {
            ChipType = 5;
            chipKind = ChipKind.Chip5;
            MoveChip(chipKind);

        }
        private void OnReapeatClick(GameObject go)
        {
            ChipType = 6;
            chipKind = ChipKind.Repeat;
            MoveChip(chipKind);
            // The animation plays even when betting is closed; in that case UseLastBet shows its
            // own message.
            UseLastBet();
        }
        /// <summary>
        /// A chip is raised only when it sits exactly at DownPos. Clicking the chip that is already
        /// raised, or one still moving, changes nothing.
        /// </summary>
        private void MoveChip(ChipKind chipKind)
        {
            if (chipKind == ChipKind.Repeat)
            {
                // The button goes up and back down in 0.2 s each way, so Repeat never stays
                // raised.
                ChipsPosition[6].DOLocalMoveY(UpPos, 0.2f).OnComplete(() => { ChipsPosition[6].DOLocalMoveY(DownPos, 0.2f); });//点击重复按钮实现回弹效果
                if (UpChipKind != ChipKind.Unknow)
                {//如已有筹码按下 回弹
                    ChipsPosition[(int)UpChipKind].DOLocalMoveY(DownPos, 0.2f);
                    ChipImage[(int)UpChipKind].sprite = LowLightSpr;
                }
                // Clears the raised chip so that the next chip click has nothing to lower.
                UpChipKind = ChipKind.Unknow;
            }
            else if (ChipsPosition[(int)chipKind].localPosition.y==DownPos)
            {//上一个位置是起始位置
                ChipsPosition[(int)chipKind].DOLocalMoveY(UpPos, 0.2f);
                ChipImage[(int)chipKind].sprite = HighLightSpr;
                // The new chip is raised first, and then the one raised before it drops back and
                // loses its highlight.
                if (UpChipKind != ChipKind.Unknow)
                {//已有筹码按下 回弹
                    ChipsPosition[(int)UpChipKind].DOLocalMoveY(DownPos, 0.2f);
                    ChipImage[(int)UpChipKind].sprite = LowLightSpr;
                }
                UpChipKind = chipKind;
            }

            
        }

        private void FindTransform()
        {
            for (int i = 0; i < 6; i++)
            {
                string chip = "Chip" + i;
                ChipsPosition[i] = transform.Find(chip);
                ChipImage[i] = ChipsPosition[i].GetComponent<Image>();

            }
            // This lookup goes through RootUI, which Awake assigns before FindTransform runs.
            ChipsPosition[6] = QueryUINodes("Repeat").transform;
        }
        private void InitChipsPos()
            {
            for (int i = 0; i < 6; i++)
            {
                ChipsPosition[i].localPosition = new Vector3(ChipsPosition[i].localPosition.x, DownPos, ChipsPosition[i].localPosition.z);
                ChipImage[i].sprite = LowLightSpr;
            }
            ChipsPosition[6].localPosition = new Vector3(ChipsPosition[6].localPosition.x, DownPos, ChipsPosition[6].localPosition.z);           
        }

        /// <summary>
        /// Needs at least six values in iNoteValue. Chip i shows the amount that ChipType i will
        /// charge.
        /// </summary>
        public void InitChipNum()
        {
            FindChild();
            for (int i = 0; i < ChipNum.Length; i++)
            {
               Text text= ChipNum[i];
                text.text = UtilsTool.GetMoneyStringByLong(HNSingleton<ReceiveData>.Instance.iNoteValue[i]);
            }
        }

        private void FindChild()
        {
            // The children are found only on the first call; later calls reuse the cached labels.
            if (findChild)
            {
                return;
            }
            findChild = true;
            for (int i = 0; i < 6; i++)
            {
                string childName =string.Format("Chip{0}/Text", i);
                Transform child= transform.Find(childName);
                ChipNum[i] = child.gameObject.GetComponent<Text>();               
                // Best fit shrinks long amounts to fit the chip.
                ChipNum[i].resizeTextForBestFit = true;
            }


        }

        public void UseLastBet()
        {
            if(!SystemControl.Instance.BetAllowable)
            {
                PopMessageView.Instance.ShowPopMessage("此时不可下注");
                return;
            }
            // Restores the previous bets locally and then sends them with SubmitBet.
            HNSingleton<PlayerData>.Instance.UseLastBet();
            HNSingleton<PlayerData>.Instance.SubmitBet();
        }

    }
}
