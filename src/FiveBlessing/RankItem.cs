/*
 * Displays one ranking entry: a logo, a money amount, a name, and a timestamp split into a
 * month/day label and a time-of-day label. GetInstance clones a template row under a parent,
 * assigns its RankItemData and fills the labels through InitData, while SetData refills an
 * existing row. The timestamp is read as seconds since the Unix epoch, shifted into the device's
 * local time zone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FiveBlessing
{
    public class RankItem : MonoBehaviour
    {
        public RankItemData data;

        private Image logo;
        private Text money;
        private Text name;
        private Text month;
        private Text time;

        public CaiJingPanel panel;

        void Awake()
        {
            // A fresh RankItemData replaces any data assigned before Awake runs; BindGameObject
            // has to run before InitData because InitData writes through the bound fields.
            data = new RankItemData();
            BindGameObject();
        }

        void Start()
        {

        }

        /// <summary>
        /// The TextMonth child is bound to the month field and TextTime to the time field; InitData
        /// writes through these fields, so the child names and the fields must be changed together.
        /// </summary>
        private void BindGameObject()
        {
            logo = transform.FindChild("ImageLogo").GetComponent<Image>();
            money = transform.FindChild("TextMoney").GetComponent<Text>();
            name = transform.FindChild("TextName").GetComponent<Text>();
            time = transform.FindChild("TextTime").GetComponent<Text>();
            month = transform.FindChild("TextMonth").GetComponent<Text>();
        }

        public static RankItem GetInstance(Transform parent, GameObject item, int index, RankItemData tmpData)
        {
            GameObject template = Instantiate(item);
            template.transform.parent = parent;
            template.transform.localPosition = Vector3.zero;
            template.transform.localScale = Vector3.one;
            // Moving each clone to the last sibling places new rows after the existing ones, so
            // rows appear in the order GetInstance is called.
            template.transform.SetAsLastSibling();
            RankItem temShipItem = template.GetComponent<RankItem>();
            //赋值更新 使用公平调用
            temShipItem.data = tmpData;
            template.SetActive(true);
            temShipItem.InitData();
            return temShipItem;
        }

        public void SetData(RankItem item, RankItemData temp, int index)
        {
            data = temp;
            InitData();
        }

        public void InitData()
        {
            logo.sprite = UserInterface.UserInfo.UserLogoIconByLogoId(data.logoID);
            money.text = UtilsTool.GetMoneyStringByLongWithSymbol(data.money);
            name.text = data.name;
            System.DateTime dt = ConvertLongToDateTime(data.time);
            // A date in month 3 on day 7 gives 3月7日; the numbers are not zero-padded.
            month.text = dt.Month.ToString() + "月" + dt.Day.ToString() + "日";
            // TimeSpan.ToString gives hh:mm:ss, for example 14:05:09, since only whole seconds are
            // added to the epoch.
            time.text = dt.TimeOfDay.ToString();
        }

        public System.DateTime ConvertLongToDateTime(long d)
        {
            System.DateTime time = System.DateTime.MinValue;
            // The epoch is converted to local time first and d seconds are added to it; for d = 90
            // the result is one minute thirty seconds past the local epoch.
            System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            time = startTime.AddSeconds(d);
            return time;
        }

    } //endClass
}
