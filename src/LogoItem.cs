/*
 * Represents one selectable avatar logo in a list, showing the logo sprite and a button. The
 * button reads 已使用 and is disabled for the logo currently in use, or reads 使用 and is clickable
 * otherwise. Data comes either from SetItemData, which looks up the sprite and the current logo ID
 * itself, or from the static GetInstance, which clones a prefab and is given them. Either must run
 * before Start, which draws the state once. SetButtonState refreshes the button later, and a click
 * only sends ReviseUserLogoRequest.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoItem : MonoBehaviour
{
    private Sprite SpriteLogo;
    private int IntLogoID;
    private bool IsUsed;

    private Button ButtonApply;
    private Text TextShowState;
    private Image ImageShowLogo;

    private GameContent currentContent;

    public int LogoID
    {
        get { return IntLogoID; }
    }

    void Awake()
    {
        BindGameObject();
    }

    private void BindGameObject()
    {
        ButtonApply = transform.Find("Button").GetComponent<Button>();
        TextShowState = transform.Find("TextButton").GetComponent<Text>();
        ImageShowLogo = transform.Find("ImageLogo").GetComponent<Image>();
    }

    private void EventBind()
    {
        ButtonApply.onClick.AddListener(ButtonApplyClick);
    }

    private void EventRemove()
    {
        ButtonApply.onClick.RemoveListener(ButtonApplyClick);
    }

    void Start()
    {
        InitData();
    }

    private void InitData()
    {
        // Runs once from Start, so data set after the first frame changes the display only through
        // SetButtonState, which leaves the sprite untouched.
        ImageShowLogo.sprite = SpriteLogo;

        if (IsUsed)
        {
            TextShowState.text = "已使用";
            ButtonApply.interactable = false;
        }
        else
        {
            TextShowState.text = "使用";
            ButtonApply.interactable = true;
        }
    }

    public void SetItemData(int LogoID)
    {
        IntLogoID = LogoID;
        SpriteLogo = UserInterface.UserInfo.UserLogoIconByLogoId(LogoID);
        // The current logo is read from UserInfoContent's userInfo and cast to int for the
        // comparison.
        int currentLogoId = (int)(GameController.Instance.GetContent<HallInterface.UserInfoContent>().userInfo.LogoID);
        if (currentLogoId == LogoID)
        {
            IsUsed = true; ;
        }
        else
        {
            IsUsed = false;
        }

        gameObject.SetActive(true);
    }

    public static LogoItem GetInstance(GameObject item, Transform parent, int LogoID, Sprite sp, bool bUsed)
    {
        GameObject ins = Instantiate(item);
        // Assigning parent directly keeps the world position, so the scale is reset to one
        // afterwards; SetAsLastSibling places the item at the end of its parent's children.
        ins.transform.parent = parent;
        ins.transform.localScale = Vector3.one;
        ins.transform.SetAsLastSibling();
        LogoItem action = ins.GetComponent<LogoItem>();
        action.IntLogoID = LogoID;
        action.SpriteLogo = sp;
        action.IsUsed = bUsed;
        ins.SetActive(true);
        return action;
    }

    public void SetButtonState(int ID)
    {
        // Called with the newly used logo ID: only the item whose ID matches becomes disabled and
        // shows 已使用, and all others become clickable.
        if (IntLogoID == ID)
        {
            TextShowState.text = "已使用";
            ButtonApply.interactable = false;
        }
        else
        {
            TextShowState.text = "使用";
            ButtonApply.interactable = true;
        }
    }

    private void ButtonApplyClick()
    {
        GameController.Instance.GetContent<HallInterface.UserInfoContent>().ReviseUserLogoRequest(IntLogoID);
    }

    void OnEnable()
    {
        EventBind();
    }

    void OnDisable()
    {
        EventRemove();
    }

}
