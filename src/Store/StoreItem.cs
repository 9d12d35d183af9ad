/*
 * Fills one store tile either as a diamond package (Init with Goods, type 2) or as a
 * gold-for-diamond exchange (Init with MSG_GP_MoneyExchage_List, type 1), showing only the
 * matching Gold or Diamond child. Awake must run before either Init, since it finds the icon, the
 * price text and both info nodes. Clicking the tile's Bk button passes the stored id and type to
 * StoreControl.ShowBuyPath.
 */
namespace Store {
    using UnityEngine;
    using UnityEngine.UI;
    using HallInterface;
    using HallUI;
    
    public class StoreItem : MonoBehaviour {

        [SerializeField]
        private Image Icon;
        
        private Transform goldInfo;
        private Transform diamondInfo;
        
        private int itemId;

        private int itemType;

        private Button BtnSelectPay;
        [SerializeField]
        private Text TextTitle;
        [SerializeField]
        private Text TextPrice;
        void Awake () {
            Icon = transform.Find("Icon").GetComponent<Image>();
            BtnSelectPay = this.transform.Find("Bk").GetComponent<Button>();
            BtnSelectPay.onClick.AddListener(OnClick);

            goldInfo = transform.Find("Gold");
            diamondInfo = transform.Find("Diamond");
                
            TextPrice = transform.Find("TextPrice").GetComponent<Text>();
        }
		
        void Start () {
			
        }
		
        void Update () {
			
        }        
        /// <summary>
        /// TextTitle is re-bound on every Init to the title under the node that Init activates,
        /// replacing any serialized value.
        /// </summary>
        public void Init(Goods good) {
            itemType = 2;
            itemId = good.ID;
            

            goldInfo.gameObject.SetActive(false);
            
            diamondInfo.gameObject.SetActive(true);

            TextTitle = diamondInfo.Find("TextTitle").GetComponent<Text>();                                          

            TextTitle.text = good.PayChip + "钻";
            
            TextPrice.text = good.PayRMB.ToString();            
            
            
            // Only ActivityType 1 shows the activity tag with ActivityCount; any other value hides
            // it.
            if(good.ActivityType == 1){
                diamondInfo.Find("ActivityTag").gameObject.SetActive(true);
                
                 diamondInfo.Find("ActivityTag/Text").GetComponent<Text>().text = good.ActivityCount.ToString();

            }
            else{
                diamondInfo.Find("ActivityTag").gameObject.SetActive(false);                   
            }
            // The sprite is loaded from Resources at Sprite/Hall_Store_Token plus the ICON number,
            // and Resources.Load returns null when no such sprite exists.
            Icon.sprite = GetSprite("Hall_Store_Token"+good.ICON.ToString());
            
        }

        

        
        public void Init(MSG_GP_MoneyExchage_List goldItem) 
        {
            itemType = 1;
            itemId = goldItem.id;
            
            goldInfo.gameObject.SetActive(true);
            
            diamondInfo.gameObject.SetActive(false);                                       
            
            TextTitle = goldInfo.Find("TextTitle/TextTitle").GetComponent<Text>();
            
            TextTitle.text = GetGoldString(goldItem.exchangeCount);
            TextPrice.text = goldItem.costDiamond.ToString();

            if(goldItem.rewardCount != 0){
                goldInfo.Find("TextTitle/Image").gameObject.SetActive(true);
                string str = string.Format("多送{0}", goldItem.rewardCount.ToString());
                goldInfo.Find("TextTitle/Image/Text").GetComponent<Text>().text = str;
                // The badge width is 162 plus 20 units per character beyond five: a rewardCount of
                // 500 gives a 5-character text and width 162, while 5000 gives 6 characters and
                // width 182.
                int length = str.Length;

                ((RectTransform)goldInfo.Find("TextTitle/Image")).sizeDelta = new Vector2(20*(length-5)+162, 60);
            }
            else{

                goldInfo.Find("TextTitle/Image").gameObject.SetActive(false);
            }
            
            Icon.sprite = GetSprite("Hall_Store_Gold"+goldItem.iconId.ToString());
                        
        }


        public static Sprite GetSprite(string name)
        {
            return Resources.Load<Sprite>("Sprite/" + name);
        }


        /// <summary>
        /// Values of 10000 or more are shown in units of ten thousand with 万 appended, using
        /// integer division: 25000 becomes 2万, and 9999 stays 9999.
        /// </summary>
        public string GetGoldString(long value)
        {
            if (value >= 10000)
            {
                return value/10000+"万";
               
            }
            return value.ToString();
        }
        

        /// <summary>
        /// itemId and itemType come from the last Init call; before any Init both are 0.
        /// </summary>
        void OnClick () {
            StoreControl.Instance.ShowBuyPath(itemId, itemType);
        }
    }
}
