/*
 * Detail panel for one player. On wake it looks up a Text component for each field under its
 * InfoLabels child, and ShowDetailInfo writes a PlayDetailInfo into those labels.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GameMaster{
public class UserInfoManager : MonoBehaviour {
	//ui资源
	private Text TextUserId;
	private Text TextAccount;
	private Text TextName;
	private Text TextMoney;
	private Text TextCurrentMoney;
	private Text TextEarnedMoney;
	private Text TextDeskNo;
	private Text TextPosNo;
	private Text TextIPAdress;
	private Text TextOnlineTime;
	private Text TextUserIsControl;
	private Text TextControlValue;
	private PlayDetailInfo selectInfo;
	void Awake()
	{
		// Each label is found by child name. A missing child makes FindChild return null, and the
		// GetComponent call on it then throws.
		var root = this.transform.FindChild("InfoLabels");
		TextUserId = Bind<Text>(root.FindChild("UserId"));
		TextAccount = Bind<Text>(root.FindChild("UserAccount"));
		TextName = Bind<Text>(root.FindChild("UserName"));
		TextMoney = Bind<Text>(root.FindChild("UserMoney"));
		TextCurrentMoney = Bind<Text>(root.FindChild("UserCurrentMoney"));
		TextEarnedMoney = Bind<Text>(root.FindChild("UserEarnedMoney"));
		TextDeskNo = Bind<Text>(root.FindChild("UserDesk"));
		TextPosNo = Bind<Text>(root.FindChild("UserIndex"));
		TextIPAdress = Bind<Text>(root.FindChild("UserIP"));
		TextOnlineTime = Bind<Text>(root.FindChild("UserOnLineTime"));
		TextUserIsControl = Bind<Text>(root.FindChild("UserisControl"));
		TextControlValue= Bind<Text>(root.FindChild("UserControl"));
	}

	/// <summary>
	/// Returns the component of type T on the given transform, or null if the transform has none.
	/// </summary>
	T Bind<T>(Transform trans)
	{
		return trans.GetComponent<T>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs Awake to have run first, since the label fields are assigned only there. The info is
	/// kept in selectInfo, and control state is shown as a yes or no word.
	/// </summary>
	public void ShowDetailInfo(PlayDetailInfo info)
	{
		
		selectInfo = info;
		TextUserId.text = selectInfo.userId.ToString();
		TextAccount.text = selectInfo.account;
		TextName.text = selectInfo.userName;
		TextMoney.text = selectInfo.beginMoney.ToString();
		TextCurrentMoney.text = selectInfo.currentMoney.ToString();
		TextEarnedMoney.text = selectInfo.addMoney.ToString();
		TextDeskNo.text = selectInfo.tableIndex.ToString();
		TextPosNo.text = selectInfo.posIndex.ToString();
		TextIPAdress.text = selectInfo.IPAddress.ToString();
		TextOnlineTime.text = selectInfo.onLineTimeString.ToString();
		TextUserIsControl.text = selectInfo.isControl ? "是" : "否";
		TextControlValue.text = selectInfo.ControlValue.ToString();
	}
}
}
