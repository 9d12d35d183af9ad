/*
 * Drives a nickname-change panel: the player types a name or picks a random one built from two
 * word lists, and a confirm click checks it locally before sending ReviseUserNameRequest through
 * the grandparent UserView's _Content. The local checks run in a fixed order. First come sensitive
 * words loaded from StreamingAssets/keywords.txt, then a weighted length of 6 to 12 in which each
 * CJK ideograph counts 2 and each Latin-1 character counts 1, then inequality with the current
 * nickname. Server replies come back as event-center events and are shown in message boxes. Button
 * listeners follow OnEnable and OnDisable, while event-center listeners are removed only in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace HallInterface
{
    public class ReviseNameView : UserView
    {
        /// <summary>
        /// Grandparent's UserView; it supplies _Content for the request and the current nickname,
        /// and HidePanel for the cancel button.
        /// </summary>
        private UserView userView;

        private InputField InputReviseName;
        private Button ButtonClear;
        private Button ButtonRandom;
        private Button ButttonSure;
        private Button ButtonCancel;

        /// <summary>
        /// First half of a random nickname; some entries appear twice, so those are picked more
        /// often.
        /// </summary>
        private string[] DescribeWord = new string[] { "消瘦", " 细挑", " 富态", " 富相", " 臃肿", " 干瘪", " 丽质", "黑瘦", "彪壮", "强健", "刚健", "单薄", " 憔悴", "纤弱", "秀丽", "巍峨", "高耸", "陡峭", "聪慧", "大方", "俏丽", "俊秀", "帅气", "潇洒", "迷人", "魅力", "美丽", "可爱", "陶醉", "吟诵", "风铃", "悦耳", "清脆", "动听", "优美", "消瘦", "细挑", "富态", "富相", "臃肿", "干瘪", "丽质", "黑瘦", "彪壮", "强健", "刚健", "单薄", "憔悴", "肥大", "耳廓", "瘦削", "耳轮", "耳垂", "浓黑", "细长", "浓重", "墨黑", "粗长", "凤眼", "媚眼", "杏眼", "斜眼", "美目", "俊目", " 秀目", "朗目", "星眸", "失望", "慈祥", "敏锐", "呆滞", "凝视", "眺望", "慧眼", "秋波", "明亮", "温柔", "赞许", "狡诈", "专注", "深邃", "浑浊", "关切", "坚定", "苗条", "丰满", "丰腴", "魁梧", "结实", "强壮", "匀称", "标致", "精悍", "短小", "粗实", "粗犷", "笨重", "零碎", "初夏", "琉璃", "彼岸", "天寂", "幻殇", "离歌", "梦影", "断夏", "流岚", "草薰", "浓墨", "断然", "浮生", "朝暮", "邂逅", "绵密", "剪影", "时空", "流年", "漠然", "浅唱", "寂灭", "落寂", "晨曦", "回忆", "错落", "迷茫", "恬静", "默诺", "余音", "情殇", "背殇", "落幕", "黯然", "拾忆", "独寂", "透彻", "水影", "浅陌", "无垠", "深音", "迷遇", "暖光", "蘩藜", "尘宵", "磬音", "黯伤", "醉生", "沉静", "寂冷", "烟尘", "凋落", "落梅", "冷月", "花魂", "平湖", "秋月", "柳悴", "眉颦", "彼年", "斑驳", "蓦然", "惊诧", "华灯", "初上", "无痕", "染心", "花落", "花随", "浅吟", "轻唱", "浅眠", "未安", "系念", "潋滟", "花逝", "年华", "笑靥", "月明", "倚楼", "离散", "静待", "荼靡" };

        /// <summary>
        /// Second half of a random nickname, joined to a DescribeWord entry with 的.
        /// </summary>
        private string[] NounWord = new string[] { "诗瑶", "袅娜", "桃夭", "舒啸", "思雨", "依琳", "水影", "翰墨", "笑靥", "唯美", "若诗", "熙雅", "芳菲", "韶华", "欣怡", "若馨", "雨欣", "韵予", "思如", "洁蕊", "秋菊", "柳絮", "飞雪", "朦胧", "故乡", "梦幻", "温馨", "才华", "夙愿", "秋水", "清茶", "诗意", "问情", "可人", "醉人", "迷人", "痴迷", "期待", "眷恋", "血缘", "涟漪", "香梦", "渔歌", "晒秋", "倩影", "呢喃", "希望", "黄昏", "圆梦", "童话", "望月", "天涯", "明天", "追梦", "施行", "天堂", "绿洲", "驼铃", "夜空", "春韵", "报答", "感恩", "涛声", "星空", "夜思", "暖流", "时光", "往事", "故土", "幻想", "期待", "初恋", "燃烧", "情商", "相识", "温暖", "望月", "回首", "重逢", "缘份", "品涵", "诗瑶", "袅娜", "桃夭", "舒啸", "思雨", "依琳", "水影", "翰墨", "笑靥", "唯美", "若诗", "熙雅" };

        /// <summary>
        /// Comma-separated entries of keywords.txt; stays null until LoadKeyWordsWWW finishes, and
        /// while it is null no name is rejected as sensitive.
        /// </summary>
        string[] SentiWords;

        void Awake()
        {
            GameObjectBind();
            // Loading runs as a coroutine, so the panel can be used before the word list has
            // arrived.
            StartCoroutine(LoadKeyWordsWWW());
        }

        protected override void InitData()
        {
            InputReviseName.text = string.Empty;
        }

        protected override void GameObjectBind()
        {
            userView = transform.parent.parent.GetComponent<UserView>();
            InputReviseName = Bind<InputField>(transform.Find("ReviseName/InputReviseName"));
            ButtonClear = Bind<Button>(transform.Find("ReviseName/ButtonClear"));
            ButtonRandom = Bind<Button>(transform.Find("ReviseName/ButtonRandom"));
            ButtonCancel = Bind<Button>(transform.Find("ButtonCancel"));
            ButttonSure = Bind<Button>(transform.Find("ButtonSure"));
        }

        protected override void EventBind()
        {
            ButtonCancel.onClick.AddListener(ButtonCancleClick);
            ButtonClear.onClick.AddListener(ButtonClearClick);
            ButtonRandom.onClick.AddListener(ButtonRamdomClick);
            ButttonSure.onClick.AddListener(ButtonSureClick);
        }

        protected override void EventRemove()
        {
            ButtonCancel.onClick.RemoveListener(ButtonCancleClick);
            ButtonClear.onClick.RemoveListener(ButtonClearClick);
            ButtonRandom.onClick.RemoveListener(ButtonRamdomClick);
            ButttonSure.onClick.RemoveListener(ButtonSureClick);
        }
        /*==============================点击事件==============================*/
        private void ButtonClearClick()
        {
            InputReviseName.text = string.Empty;
        }

        private void ButtonCancleClick()
        {
            userView.HidePanel(gameObject);
        }

        private void ButtonSureClick()
        {
            // Sensitive words are checked first, so an offending name gets that message even if
            // its length is also out of range.
            if (CheckIsContainKeyWord(InputReviseName.text))
            {
                string msg2 = "昵称包含敏感词汇!";
                MessageBox.Show(msg2, delegate() { }, delegate() { }, "取消", "确定", false);
                return;
            }

            // Example: 张三ab weighs 2+2+1+1 = 6 and passes; 小明 weighs 4 and is rejected as too
            // short; seven ideographs weigh 14 and are rejected as too long.
            int placesCount = CalculatePlaces(InputReviseName.text);

            // Zero also covers a name made only of characters that weigh nothing in
            // CalculatePlaces, not just an empty field.
            if (placesCount == 0)
            {
                ShowPop("昵称不能为空！");
                return;
            }

            if (placesCount < 6)
            {
                ShowPop("昵称至少由6个字符组成！");
                return;
            }

            if (placesCount > 12)
            {
                ShowPop("昵称至多由12个字符组成！");
                return;
            }

            // Plain string equality, so the comparison with the stored nickname is exact and
            // case-sensitive.
            if (InputReviseName.text == userView._Content.userInfo.NickName)
            {
                ShowPop("修改的昵称不能和原昵称相同！");
                return;
            }

            userView._Content.ReviseUserNameRequest(InputReviseName.text);
            // The field is cleared as soon as the request is sent; the outcome arrives later
            // through ReviseNameResult or one of the error handlers.
            InputReviseName.text = string.Empty;
        }

        /// <summary>
        /// Returns a display-width weight rather than a character count: each UTF-16 char in
        /// U+4E00..U+9FA5 adds 2, each char up to U+00FF adds 1, and anything else (full-width
        /// punctuation, other scripts, each half of a surrogate pair) adds 0.
        /// </summary>
        private int CalculatePlaces(string mString)
        {
            int mCount = 0;

            char[] ch = mString.ToCharArray();
            foreach (char c in ch)
            {
                if (c >= 0x4E00 && c <= 0X9FA5) //汉字 
                {
                    mCount += 2;
                }
                else if (c >= 0 && c <= 255) //英文或者数字 
                {
                    mCount += 1;
                }
            }
            return mCount;
        }

        private void ButtonRamdomClick()
        {
            // Random.Range with int arguments excludes the upper bound, so the index always falls
            // inside the array.
            string a = DescribeWord[Random.Range(0, DescribeWord.Length)];
            string b = NounWord[Random.Range(0, NounWord.Length)];

            // The result is descriptor + 的 + noun; for example, 清脆 and 诗瑶 give 清脆的诗瑶 with weight
            // 4+2+4 = 10. A random name still has to pass ButtonSureClick's checks.
            InputReviseName.text = a + "的" + b;
        }
        /*==============================添加移除事件==============================*/
        private void AddListener()
        {
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_ReviseName_Event, ReviseNameResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_Errot_ModifyName_Event, RevieNameErrorResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_Error_BadChar_Event, ReviseNameBadCharResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.UserInfo_ReviseNameRepeat_Event, ReviseNameRepeatResult);
        }

        private void RemoveListener()
        {
            // Skips removal when the event-center singleton is already gone, as during teardown.
            if (Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                return;
            }

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_ReviseName_Event, ReviseNameResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_Errot_ModifyName_Event, RevieNameErrorResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_Error_BadChar_Event, ReviseNameBadCharResult);
            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.UserInfo_ReviseNameRepeat_Event, ReviseNameRepeatResult);
        }

        private void ReviseNameResult(EventHandleModel.IEvent evt)
        {
            UserInfoReviseNameResult evt1 = evt as UserInfoReviseNameResult;
            UserInfoReviseNameBroadcastResult curEvent = new UserInfoReviseNameBroadcastResult();
            // The broadcast event is created fresh and pushed before the success box is shown;
            // nothing from the incoming event is copied into it.
            RichBehaver.PushEvent(curEvent);
            string msg = "昵称修改成功!";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        private void RevieNameErrorResult(EventHandleModel.IEvent evt)
        {
            string msg = "昵称修改次数不足!";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        private void ReviseNameBadCharResult(EventHandleModel.IEvent evt)
        {
            string msg = "昵称包含敏感词汇!";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        private void ReviseNameRepeatResult(EventHandleModel.IEvent evt)
        {
            string msg = "修改的昵称不能和其他玩家相同!";
            MessageBox.Show(msg, delegate() { }, delegate() { }, "取消", "确定", false);
        }

        IEnumerator LoadKeyWordsWWW()
        {
            WWW pwww;
            if (Application.platform == RuntimePlatform.Android)
            {
                pwww =
                    new WWW(Application.streamingAssetsPath + "/keywords.txt");
            }
            else
            {
                pwww =
                    new WWW("file://" + Application.streamingAssetsPath + "/keywords.txt");
            }
            // Suspends the coroutine until the download has completed.
            yield return pwww;
            if (!pwww.Equals(string.Empty) && !pwww.Equals(null))
            {
                Debug.Log(pwww.text);
                // Entries are split on commas only, so any spaces or line breaks around a word
                // stay part of that entry.
                SentiWords = pwww.text.Split(',');                
            }
        }

        bool CheckIsContainKeyWord(string name)
        {
            if (SentiWords == null)
                return false;
            foreach (string s in SentiWords)
            {
                // The empty-string test matters because Contains("") is true for every name, so an
                // empty entry would otherwise block all names; matching is an ordinal substring
                // search, so a word anywhere inside the name counts.
                if (name.Contains(s) && !s.Equals(string.Empty))
                {
                    return true;
                }
            }
            return false;
        }

        /*==============================生命周期==============================*/
        void OnEnable()
        {
            // Awake has already bound the widgets by the time the first OnEnable runs.
            EventBind();
            AddListener();
        }

        void OnDisable()
        {
            EventRemove();
        }

        void OnDestroy()
        {
            // Event-center listeners are removed only here, so server replies are still shown
            // while the panel is hidden.
            RemoveListener();
        }
    }
}
