/*
 * Drives the sprite-based number displays, their symbol pairs and the win-line indicators of the
 * slot game's UI. Awake finds fixed child paths for four number slots (money, total bet, single
 * bet and win score) and nine lines, then shows the player's name and avatar. SetNumSprite writes
 * a number right to left into digit images, using the sprites in
 * ResourcesManager.Instance.NumSprite. SetLine turns all lines off, turns all of them on, or turns
 * one on. ImageUIManager exposes both calls as static pass-throughs.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WaterMargin
{
    /// <summary>
    /// 主要是对Image类型进行管理
    /// </summary>
    public class ImageUIInfo : MonoBehaviour
    {
        private GameObject[] UserMoneyNumGo;
        private GameObject[] TotalBetNumGo;
        private GameObject[] WinScoreNumGo;
        private GameObject[] SingleBetNumGo;
        private GameObject[] UserMoneySymbolGo;
        private GameObject[] TotalBetSymbolGo;
        private GameObject[] WinScoreSymbolGo;
        private GameObject[] Lines;

        /// <summary>
        /// 用户名
        /// </summary>
        private Text UserName;
        private Image userLogo;
        #region 初始化

        private void Awake()
        {
            FindChild();
            InitUserData();
        }
        /// <summary>
        /// 查找数据显示子对象
        /// </summary>
        private void FindChild()
        {
            // The array sizes fix the layout: ten digits each for money, total bet and win score,
            // six for single bet, two symbols each for the three parts that have symbols, and nine
            // lines.
            UserMoneyNumGo = new GameObject[10];
            TotalBetNumGo = new GameObject[10];
            WinScoreNumGo = new GameObject[10];
            SingleBetNumGo = new GameObject[6];
            UserMoneySymbolGo = new GameObject[2];
            TotalBetSymbolGo = new GameObject[2];
            WinScoreSymbolGo = new GameObject[2];
            Lines = new GameObject[9];

            Transform Panels = transform.Find("UI/SecBg/BottomUI");
            userLogo = Panels.Find("UserHeadIconInfo/UserHeadIcon").GetComponent<Image>();
            UserName = Panels.Find("UserNameInfo/UserName").GetComponent<Text>();
            // A single loop of ten fills every array. The i < 6, i < 2 and i < Lines.Length guards
            // stop at the shorter arrays. The line children are named 1 to 9, so index i maps to
            // child i + 1.
            for (int i = 0; i < UserMoneyNumGo.Length; i++)
            {
                UserMoneyNumGo[i] = Panels.Find("UserMoneyInfo/Content/num" + i).gameObject;
                TotalBetNumGo[i] = Panels.Find("BetAndWinInfo/Totalbet/Content/num" + i).gameObject;
                WinScoreNumGo[i] = Panels.Find("BetAndWinInfo/Winscore/Content/num" + i).gameObject;
                if (i < 6)
                {
                    if (i < 2)
                    {
                        UserMoneySymbolGo[i] = Panels.Find("UserMoneyInfo/Content/" + i).gameObject;
                        TotalBetSymbolGo[i] = Panels.Find("BetAndWinInfo/Totalbet/Content/" + i).gameObject;
                        WinScoreSymbolGo[i] = Panels.Find("BetAndWinInfo/Winscore/Content/" + i).gameObject;
                    }  
                    SingleBetNumGo[i] = Panels.Find("BetAndWinInfo/BetMoney/Content/num" + i).gameObject;
                }
                if (i < Lines.Length)
                {
                    Lines[i] = transform.Find("UI/SecBg/Line/" + (i + 1)).gameObject;
                } 
            }
        }
        #endregion

        #region 主要函数接口

        /// <summary>
        /// 设置图片数字显示
        /// </summary>
        /// <param name="partNum">部位:0，用户余额;1，总下注;2，单注;3，赢得分数</param>
        /// <param name="ShowNum">显示数字</param>
        public void SetNumSprite(int partNum,long ShowNum)
        {
            // Single bet (2) has no symbol array, so symbolGo is null for it and SetSymbol does
            // nothing. An unknown partNum logs an error and returns before anything changes.
            GameObject[] partGo = CheckNumPart(partNum);
            GameObject[] symbolGo = CheckSymbolPart(partNum);
            if(partGo == null)
            {
                Debug.LogError("Error:" + partNum+ "不存在！");
                return;
            }

            // Slot i holds the i-th digit from the right. For 1234, partGo[0] shows 4 and
            // partGo[3] shows 1, and slots 4 and above are hidden. If the number has more digits
            // than there are slots, its leftmost digits are not shown.
            string str = ShowNum.ToString();
            SetSymbol(symbolGo,str.Length);
            for(int i = 0;i < partGo.Length;i++)
            {
                if(i < str.Length)
                {
                    if (!partGo[i].activeSelf)
                    {
                        partGo[i].SetActive(true);
                    }
                    // The character's digit value is used directly as the index into NumSprite.
                    int index = int.Parse(str[str.Length - 1 - i].ToString());
                    partGo[i].GetComponent<Image>().sprite = ResourcesManager.Instance.NumSprite[index];
                }
                else if (partGo[i].activeSelf)
                {
                    partGo[i].SetActive(false);
                }
            }
        }

        private GameObject[] CheckNumPart(int partNum)
        {
            switch (partNum)
            {
                case 0:
                    return UserMoneyNumGo;
                case 1:
                    return TotalBetNumGo;
                case 2:
                    return SingleBetNumGo;
                case 3:
                    return WinScoreNumGo;
                default:
                    return null;
            }
        }
        private GameObject[] CheckSymbolPart(int partNum)
        {
            switch (partNum)
            {
                case 0:
                    return UserMoneySymbolGo;
                case 1:
                    return TotalBetSymbolGo;
                case 3:
                    return WinScoreSymbolGo;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The symbols depend on the digit count. With 1 to 3 digits both are hidden, with 4 to 6
        /// only SymbolGo[0] shows, and with 7 or more both show. For example, 1234567 has 7 digits,
        /// so both symbols are visible.
        /// </summary>
        private void SetSymbol(GameObject[] SymbolGo,int NumLenth)
        {
            if (SymbolGo == null)
            {
                return;
            }
            if (NumLenth >= 4 && NumLenth < 7)
            {
                SymbolGo[0].SetActive(true);
                SymbolGo[1].SetActive(false);
            }
            else if (NumLenth >= 7)
            {
                SymbolGo[0].SetActive(true);
                SymbolGo[1].SetActive(true);
            }
            else
            {
                SymbolGo[0].SetActive(false);
                SymbolGo[1].SetActive(false);
            }
        }

        /// <summary>
        /// 设置灯光
        /// </summary>
        /// <param name="LineState">0：全灭;1:全亮;2:中奖线</param>
        public void SetLine(int LineState,int WinLineNum)
        {
            // Any other LineState leaves the lines as they are.
            switch (LineState)
            {
                case 0:
                    HideLines();
                    break;
                case 1:
                    ShowAllLine();
                    break;
                case 2:
                    ShowWinLine(WinLineNum);
                    break;
            }
        }

        private void ShowAllLine()
        {
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i].SetActive(true);
            }
        }

        /// <summary>
        /// Only activates the line at the given index, which must be 0 to 8. Lines lit earlier stay
        /// on unless state 0 is applied first.
        /// </summary>
        private void ShowWinLine(int lineNum)
        {
            Lines[lineNum].SetActive(true);
        }

        private void HideLines()
        {
            for (int i = 0; i < Lines.Length; i++)
            {
                if (Lines[i].activeSelf)
                {
                    Lines[i].SetActive(false);
                }
            }
        }
        #endregion



        #region INIT
        /// <summary>
        /// Reads the nickname and logo id from GameLogicTable.Instance.myInfo, so that data must be
        /// filled in before this component's Awake runs.
        /// </summary>
        void InitUserData()
        {
            UserName.text = GameLogicTable.Instance.myInfo.NickName;
            userLogo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId((int)GameLogicTable.Instance.myInfo.LogoID);
        }
        #endregion



        private void OnDestroy()
        {

        }
    }

    /// <summary>
    /// 主要是对Image类型进行管理
    /// </summary>
    public  class ImageUIManager
    {
        /// <summary>
        /// 设置图片数字显示
        /// </summary>
        /// <param name="imageUiInfo">ImageUIInfo类对象</param>
        /// <param name="partNum">数字部位：0，用户余额;1，总下注;2，单注;3，赢得分数</param>
        /// <param name="number">显示数字</param>
        public static void RefreshNumber(ImageUIInfo imageUiInfo, int partNum, long number)
        {
            imageUiInfo.SetNumSprite(partNum, number);
        }

        /// <summary>
        /// winLineNum defaults to 0 and is only read when lineState is 2.
        /// </summary>
        public static void RefreshLine(ImageUIInfo imageUiInfo,int lineState,int winLineNum = 0)
        {
            imageUiInfo.SetLine(lineState, winLineNum);
        }
    }
}
