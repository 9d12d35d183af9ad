/*
 * Shows one bank transfer record as a UI row. DateData holds the month-to-second parts of a
 * timestamp behind properties. GetInstance clones a row prefab under a parent, and InitData fills
 * the row's Text fields from a BankRecordItemData.
 */
using UnityEngine;
using UnityEngine.UI;
using HallInterface;

namespace HallInterface
{
    public struct DateData
    {
        int month;
        public int _month { get { return month; } set { month = value; } }

        int day;
        public int _day { get { return day; } set { day = value; } }

        int hour;
        public int _hour { get { return hour; } set { hour = value; } }

        int minute;
        public int _minute { get { return minute; } set { minute = value; } }

        int second;
        public int _second { get { return second; } set { second = value; } }


    }
}


public class BankRecordItem : RichBehaver
{

    public Text rankNumber;
    public Text presentName;
    public Text presentID;
    public Text recieveName;
    public Text recieveID;

    public Text money;
    public Text date;
    public Text time;
    public GameObject CutOffLine;

    void Awake()
    {


    }

    public static GameObject GetInstance(GameObject recordItem, Transform parent)
    {
        GameObject itemIns = GameObject.Instantiate(recordItem, Vector3.zero, Quaternion.identity) as GameObject;
        // Assigning parent keeps the world transform, which is why scale and local position are
        // reset right after.
        itemIns.transform.parent = parent;
        // Puts the row last among its siblings, so in a layout group new rows appear after
        // existing ones.
        itemIns.transform.SetAsLastSibling();
        itemIns.transform.localScale = Vector3.one;
        itemIns.transform.localPosition = Vector3.zero;

        var bankItem = itemIns.GetComponent<BankRecordItem>();

        return itemIns;
    }

    public void SetCutOffLine(bool IsActive)
    {
        // CutOffLine must be assigned in the prefab, or this throws.
        CutOffLine.SetActive(IsActive);
    }
    // Use this for initialization
    void Start()
    {

    }

    public void InitData(BankRecordItemData ItemData)
    {
        rankNumber.text = ItemData._index.ToString();
        presentName.text = ItemData._presentPlayerName;

        presentID.text = ItemData._presentPlayerID.ToString();
        recieveName.text = ItemData._recievePlayerName;
        recieveID.text = ItemData._recievePlayerID.ToString();
        money.text = ItemData._money.ToString();
        date.text = ItemData._date._month + "月" + ItemData._date._day + "日";
        // ToString("00") pads each part to two digits: hour 9, minute 5, second 7 show as
        // 09:05:07, while the date parts are unpadded, as in 3月7日.
        time.text = ItemData._date._hour.ToString("00") + ":" + ItemData._date._minute.ToString("00") + ":" + ItemData._date._second.ToString("00");


    }
}
