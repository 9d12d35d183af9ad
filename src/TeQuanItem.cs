/*
 * Shows one privilege offer from a VipPayItem: its title, a fixed token icon and a price, plus a
 * countdown, a flag and the original price while the item is discounted. SetItemData stores the
 * item and redraws. A discounted item starts the TickTime coroutine, which ticks once a second
 * and, on reaching zero, clears the discount and restores the original price.
 */
using UnityEngine;
using UnityEngine.UI;
using UserInterface;
using System.Collections;

public class TeQuanItem : MonoBehaviour
{
	public VipPayItem _Item;
	GameObject _FlagTimePay;
	GameObject _NodeLeftTime;
	GameObject _NodeZheKou;	
	Text _LeftTime;
	Image _ItemIcon;
	Text _OriginPrice;
	Text _Title;	
	Text _Price;
	Text _Description;
	public void Awake()
	{
		Memberassign();
	}

	void Memberassign()
	{
		_FlagTimePay = transform.Find("Image (1)").gameObject;
        _NodeLeftTime = transform.Find("LeftTime").gameObject;
        _NodeZheKou = transform.Find("zhekou").gameObject;
        _LeftTime = UGUITools.SearchChild<Text>(_NodeLeftTime.transform, "Image/Text");
        _ItemIcon = UGUITools.SearchChild<Image>(transform, "Icon");
        _OriginPrice = UGUITools.SearchChild<Text>(_NodeZheKou.transform, "Text");
        _Title = UGUITools.SearchChild<Text>(transform, "Title");
        _Price = UGUITools.SearchChild<Text>(transform, "btn_buy/Text");
        _Description = UGUITools.SearchChild<Text>(transform, "Image (3)/Text");
	}

    /// <summary>
    /// The flag goes straight to SetActive, so true makes the item visible.
    /// </summary>
    public void SetHide(bool bHide)
    {
        this.gameObject.SetActive(bHide);
    }

	public void SetItemData(VipPayItem item)
	{
		_Item = item;
		RefreshUI();
	}

	public void RefreshUI()
	{
		_NodeLeftTime.SetActive(_Item._bDiscount);
		_FlagTimePay.SetActive(_Item._bDiscount);
		_NodeZheKou.SetActive(_Item._bDiscount);
		// A discounted item shows _diamond as the price with _originPrice beside it; otherwise
		// both texts show _originPrice.
		if(_Item._bDiscount)
		{
			StartCoroutine(TickTime());
			_Price.text = _Item._diamond.ToString();
			_OriginPrice.text = _Item._originPrice.ToString();
		}
		else
		{
			_Price.text = _Item._originPrice.ToString();
			_OriginPrice.text = _Item._originPrice.ToString();
		}
		_Title.text = _Item._name;
		_ItemIcon.sprite = Store.StoreItem.GetSprite("Hall_Store_Token7");	
	}

	IEnumerator TickTime()
	{
		// The deadline is a unix time in seconds and GetNowUnixTime answers milliseconds; a deadline
		// already past gives left <= 0 and the discount ends right away.
		long left = _Item._nDeadLine - UtilsTool.GetNowUnixTime() / 1000;
        while (left > 0)
        {
            // Remaining seconds are split into hours, minutes and seconds: a left of 3725 shows
            // 1时2分5秒.
            _LeftTime.text = string.Format("{0}时{1}分{2}秒", left / 3600, left % 3600 / 60,
                                           left % 60);
            yield return new WaitForSeconds(1.0f);
			// The count drops by one after each wait instead of re-reading the clock.
			--left;
        }
        // Ending the countdown writes _bDiscount back to the shared item, so a later RefreshUI
        // shows it without the discount.
        _Item._bDiscount = false;
		_NodeLeftTime.SetActive(_Item._bDiscount);
		_FlagTimePay.SetActive(_Item._bDiscount);
		_NodeZheKou.SetActive(_Item._bDiscount);
		_Price.text = _Item._originPrice.ToString();
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
