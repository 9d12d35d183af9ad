/*
 * One reward entry in the popup: SetItemDetail finds its icon and count children, writes the
 * amount as x followed by the number, such as x500, and shows only the icon that matches the
 * reward type.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem001 : MonoBehaviour
{
    private Image _Icon_Gold;
    private Image _Icon_Diamond;
    private Text _Count;
    private static readonly string[] RewardIcons = new string[] 
    { 
        string.Empty,
        "UI/Pop_Reward_Gold.png",
        "UI/Pop_Reward_Diamonds.png"
    };
    void Awake()
    {

    }

    public void SetItemDetail(ERewardType type, long count)
    {
        // Children are searched again on every call, so SetItemDetail works even though Awake does
        // nothing.
        _Icon_Gold = UGUITools.SearchChild<Image>(base.transform, "icon_gold");
        _Icon_Diamond = UGUITools.SearchChild<Image>(base.transform, "icon_diamond");
        _Count = UGUITools.SearchChild<Text>(base.transform, "detail");
        if (_Count != null)
        {
            _Count.text = string.Format("x{0}", count);
        }
        _Icon_Gold.gameObject.SetActive(type == ERewardType.kRewardGold);
        _Icon_Diamond.gameObject.SetActive(type == ERewardType.kRewardDiamond);
    }
}
