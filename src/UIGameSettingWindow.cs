/*
 * Settings window: Awake looks up its sliders and buttons by child path and loads the saved sound
 * and music volumes into the sliders, and Start wires the sliders to HNAudioManager and the
 * buttons to close, quit or return-to-hall handlers. The window is shown and hidden by setting its
 * scale to one or zero, so the object stays active. Returning to the hall shuts down the socket
 * session and clears the event center before loading the Hall scene, or opens the quit
 * confirmation instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;
using DG.Tweening;


/// <summary>
/// 斗地主游戏设置界面
/// </summary>
public class UIGameSettingWindow : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken window.
    /// </summary>
    public static UIGameSettingWindow Instance;
    // 游戏设置的声音音量设置
    private Slider voiceSetting;
    // 游戏设置的背景音乐设置
    private Slider musicSetting;
    public float voiceVolume;
    public float musicVolume;
    private Button BtnBackHall;//返回大厅
    private Button BtnQuitGame;//退出游戏
    private Button BtnContinueGame;//继续游戏
    private Button BtnCancel;//关闭设置界面
    void Awake()
    {
        Instance = this;
        // FindChild must run before Init, because Init writes into the sliders it caches.
        FindChild();
        Init();
    }

    private void Init()
    {
        //获取上次保留的声音音量设置
        voiceSetting.value = HNDataSave.Instance.GetFloat("SoundVolume");
        //获取上次保留的音乐音量设置
        musicSetting.value = HNDataSave.Instance.GetFloat("bgVolume");

    }



    private void FindChild()
    {
        // These paths must match the child hierarchy; if a child is missing, Find returns null and
        // GetComponent throws.
        voiceSetting = transform.Find("LeftPanel/Musics/VoiceSetting/Slider").GetComponent<Slider>();
        musicSetting = transform.Find("LeftPanel/Musics/MusicSetting/Slider").GetComponent<Slider>();
        BtnBackHall = transform.Find("RighPanel/ReturnHall").GetComponent<Button>();
        BtnContinueGame = transform.Find("RighPanel/ContinueButton").GetComponent<Button>();
        BtnQuitGame = transform.Find("RighPanel/QuitGameButton").GetComponent<Button>();
        BtnCancel = transform.Find("BtnCancel").GetComponent<Button>();
    }

    void Start()
    {
        // Listeners are attached only after Init has set the slider values in Awake, so loading
        // the saved volumes does not call SetVoice or SetSound.
        AddListen();
    }
    /// <summary>
    /// 添加监听
    /// </summary>
    void AddListen()
    {
        //监听声音音量
        voiceSetting.onValueChanged.AddListener(SetVoice);
        //监听背景音乐音量
        musicSetting.onValueChanged.AddListener(SetSound);
        //监听按钮
        BtnBackHall.onClick.AddListener(gameReturnHall);
        BtnQuitGame.onClick.AddListener(QuitGame);
        BtnCancel.onClick.AddListener(Close);
        // Continue and cancel both only hide the window.
        BtnContinueGame.onClick.AddListener(Close);
    }

    public void SetVoice(float f)
    {
        HNAudioManager.Instance.SetSoundVolume(f);
    }

    public void SetSound(float s)
    {
        HNAudioManager.Instance.SetBackgroundVolume(s);
    }
    /// <summary>
    /// 点击设置，显示界面移动
    /// </summary>
    public void ShowSettingPanel()
    {
        transform.localScale = Vector3.one;

        // Listeners are attached by now, so a slider value that changes here is sent back to the
        // audio manager.
        musicVolume = HNDataSave.Instance.GetFloat("bgVolume");
        musicSetting.value = musicVolume;
        voiceVolume = HNDataSave.Instance.GetFloat("SoundVolume");
        voiceSetting.value = voiceVolume;
    }

    /// <summary>
    /// 游戏返回大厅
    /// </summary>
    public void gameReturnHall()
    {
        this.Close();
        StopAllCoroutines();

        GameAdapter.ISocketSevice sock = ClientPlat.GameListAdapter.Instance.GetSocketSevice();
        if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance != null)
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.Clear();
        }
        if (sock != null)
        {
            // The room is left and the consumer is destroyed before the scene load.
            sock.SendUp();
            sock.SendForceQuit();
            sock.CloseRoom();
            GameAdapter.ISocetConsumercs consumers = sock.GetConsumercs();
            if (consumers != null)
            { consumers.DestroySelf(); }
            sock.ClearConsumercs();
        }
        if (ClientPlat.GameListAdapter.isWithHall)
        {
            HallUI.TransitionalSence.LoadLevel("Hall", false);
        }
        else
        {
            // Without the hall, this path ends in the quit confirmation.
            this.QuitGame();
        }
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public  void QuitGame()
    {
        // Quit runs only through the message box callback.
        MessageBox.Show("你确认要退出游戏吗?", null, Quit, false);
    }

    public void Quit()
    {
        this.Close();
        if (ClientPlat.GameListAdapter.isWithHall)
        {
            // The sockets are freed only in hall mode.
            ClientPlat.RoomSocket.Free();
            ClientPlat.PlatFormSocket.Free();
        }
        Application.Quit();
        Loom.AbortRunningThreads();
    }

    /// <summary>
    /// 设置界面关闭，，显示界面关闭
    /// </summary>
    public void Close()
    {
        gameObject.transform.localScale = Vector3.zero;
    }
}
