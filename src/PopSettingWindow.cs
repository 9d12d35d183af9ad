/*
 * Runs the popup settings window. Awake binds its children by path and wires the buttons, and
 * Start shows the user's name and ID and sets the music and sound switches to on or off. Each
 * switch is a slider driven only between 0 and 1: a tap tweens the slider and, once the tween
 * ends, sets the matching HNAudioManager volume, while the small label is shown or hidden after a
 * short delay. Closing shrinks the window to zero scale, then deactivates it and restores its
 * scale. Several buttons only show a not-yet-available popup.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopSettingWindow : MonoBehaviour
{
    private Text _UserName;
    private Image imageBlur;
    private HallUI.GameManagerUI GameManagerWindow;
    private Sprite blurBK;

    private Slider _SliderMusic;
    private Slider _SliderSound;

    private Text _TextKaiMusic;
    private Text _TextKaiSound;
    /// <summary>
    /// The setter writes straight into imageBlur, which Awake assigns, so setting BlurBK before
    /// Awake has run fails on a null image.
    /// </summary>
    public Sprite BlurBK
    {
        get { return blurBK; }
        set
        {
            blurBK = value;
            this.imageBlur.sprite = blurBK;
        }
    }
    /// <summary>
    /// Finds a child by relative path. When found, component receives GetComponent's result, which
    /// may be null if the child lacks that component, and true is returned; otherwise component is
    /// left untouched and false is returned.
    /// </summary>
    private bool BindComponent<T>(string name, ref T component)
    {
        Transform tran = gameObject.transform.Find(name);
        if (tran != null)
        {
            component = tran.GetComponent<T>();
            return true;
        }
        return false;
    }

    /// <summary>
    /// A missing child is skipped without error, so a wrong path leaves the button with no
    /// listener.
    /// </summary>
    private void BindButtonClickCallBack(string name, UnityAction action)
    {
        Button bn = null;
        if (this.BindComponent<Button>(name, ref bn))
        {
            bn.onClick.AddListener(action);
        }
    }


    void Awake()
    {
        this.BindComponent<Text>("UserInfo/UserName", ref _UserName);

        this.BindComponent<Slider>("SwitchSetting/Slider_Music", ref _SliderMusic);
        this.BindComponent<Slider>("SwitchSetting/Slider_Sound", ref _SliderSound);

        this.BindComponent<Text>("SwitchSetting/Slider_Music/Fill Area/Text_kai", ref _TextKaiMusic);
        this.BindComponent<Text>("SwitchSetting/Slider_Sound/Fill Area/Text_kai", ref _TextKaiSound);

        this.BindButtonClickCallBack("UserInfo/Button", this.onLogoutClick);

        // Unlike the other lookups this one is not checked, so Bkitems/Bk must exist; its Button
        // is used so that tapping the background closes the window.
        this.imageBlur = this.transform.Find("Bkitems/Bk").GetComponent<Image>();
        Image TouchSwitchMusic = null;
        this.BindComponent<Image>("SwitchSetting/TouchSwitchMusic", ref TouchSwitchMusic);
        if (TouchSwitchMusic)
            EventTriggerListener.Get(TouchSwitchMusic.gameObject).onClick = this.onSwitchMusicClick;

        Image TouchSwitchSound = null;
        this.BindComponent<Image>("SwitchSetting/TouchSwitchSound", ref TouchSwitchSound);
        if (TouchSwitchSound)
            EventTriggerListener.Get(TouchSwitchSound.gameObject).onClick = this.onSwitchSoundClick;

        this.BindButtonClickCallBack("Others/Button", this.onGameListManager);

        this.BindButtonClickCallBack("Buttom/BtnFindPsd", this.onFindPasswordClick);
        this.BindButtonClickCallBack("Buttom/BtnBind", this.onBindAccountClick);
        this.BindButtonClickCallBack("Buttom/BtnXiugaiMima", this.OnXiugaimimaClick);
        this.BindButtonClickCallBack("Buttom/BtnHomeWeb", this.onVisiteHomeWeb);
        this.BindButtonClickCallBack("Bkitems/Panel/ReturnButton", this.onCloseClick);

        //Add this,TouchScreen hide Window
        this.imageBlur.GetComponent<Button>().onClick.AddListener(this.onCloseClick);
    }

    void onCloseClick()
    {
        // Scales to zero over 0.5 seconds; Hide runs only when the tween completes.
        this.gameObject.transform.DOScale(Vector3.zero, 0.5f).OnComplete(this.Hide);
    }
    void Hide()
    {
        this.gameObject.SetActive(false);
        // Scale is reset after deactivation so the window appears at full size the next time it is
        // activated.
        this.gameObject.transform.localScale = Vector3.one;
    }

    void onBindAccountClick()
    {
        PopMessageView.Instance.ShowPopMessage("功能暂未开发", 1.0f);
    }
    void onMiBaoClick()
    {
        PopMessageView.Instance.ShowPopMessage("功能暂未开发", 1.0f);
    }

    void OnXiugaimimaClick()
    {
        HallUI.HallPrpWindowManager.Instance.ShowModifyPassWindow(this.gameObject);
    }
    void onVisiteHomeWeb()
    {
        PopMessageView.Instance.ShowPopMessage("功能暂未开发", 1.0f);
    }

    void onFindPasswordClick()
    {
        PopMessageView.Instance.ShowPopMessage("功能暂未开发", 1.0f);
    }

    void onLogoutClick()
    {
        UIQuitGameControl.Instance.SwitchAccount();
    }

    //code from: 隐藏文字
    private IEnumerator delayHide(Text t, float time, bool bHide = false)
    {
        // After time seconds, sets the text's active state to bHide: false hides it, true shows
        // it.
        yield return new WaitForSeconds(time);
        t.gameObject.SetActive(bHide);
    }
    void onSwitchMusicClick(GameObject go)
    {
        // Any volume above 0.0001 counts as on. Example: at 0.4 the tap tweens the slider to 0
        // over 0.2 seconds with snapping, mutes the music when the tween finishes, and hides the
        // label after 0.05 seconds; at 0 it tweens to 1 and sets full volume instead.
        if (HNAudioManager.Instance.BackgroundVolume > 0.0001f)
        {
            _SliderMusic.DOValue(0f, 0.2f, true).OnComplete(() => HNAudioManager.Instance.SetBackgroundVolume(0f));

            StartCoroutine(delayHide(_TextKaiMusic, 0.05f));
        }
        else
        {
            _TextKaiMusic.gameObject.SetActive(false);
            // The label is hidden at once and shown again after 0.08 seconds.
            _SliderMusic.DOValue(1f, 0.2f, true).OnComplete(() => HNAudioManager.Instance.SetBackgroundVolume(1.0f));

            StartCoroutine(delayHide(_TextKaiMusic, 0.08f, true));
        }
    }
    void onSwitchSoundClick(GameObject go)
    {
        if (HNAudioManager.Instance.SoundVolume > 0.0001f)
        {
            _SliderSound.DOValue(0f, 0.2f, true).OnComplete(() => HNAudioManager.Instance.SetSoundVolume(0f));
            StartCoroutine(delayHide(_TextKaiSound, 0.05f));

        }
        else
        {
            _SliderSound.DOValue(1f, 0.2f, true).OnComplete(() => HNAudioManager.Instance.SetSoundVolume(1.0f));
            StartCoroutine(delayHide(_TextKaiSound, 0.08f, true));
        }
    }
    void onGameListManager()
    {
        PopMessageView.Instance.ShowPopMessage("功能暂未开发", 1.0f);
    }


    void Start()
    {
        // The ID part is wrapped in a rich-text color tag, so _UserName must have rich text
        // enabled for it to render as colour rather than as literal tags.
        string UserName = string.Format("{0} <color=#a6a1e1ff>(ID:{1})</color>",
            GameController.Instance.UserContent.Detail.NickName,
            GameController.Instance.UserContent.Detail.UserID);
        this._UserName.text = UserName;

        // code form 开关
        if (HNAudioManager.Instance.BackgroundVolume > 0.0001f)
        {
            // The switch shows only on or off: any unmuted volume, such as 0.4, puts the slider at
            // 1, while the audio level itself is not changed here.
            _TextKaiMusic.gameObject.SetActive(true);
            _SliderMusic.value = 1f;
        }
        else
        {
            this._TextKaiMusic.gameObject.SetActive(false);
            this._SliderMusic.value = 0f;
        }
        if (HNAudioManager.Instance.SoundVolume > 0.0001f)
        {
            _TextKaiSound.gameObject.SetActive(true);
            this._SliderSound.value = 1f;
        }
        else
        {
            this._TextKaiSound.gameObject.SetActive(false);
            this._SliderSound.value = 0f;
        }
    }
    void Update()
    {
    }
}
