/*
 * Drives the in-game options drop-down on the UpUI node: one button toggles the Options panel, and
 * its entries leave the game or open the settings pop-up. Opening is immediate, but closing runs
 * through a 0.2-second coroutine, and each toggle reads the panel's activeSelf to decide which way
 * to go.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class BJL_GameOption : BJL_UIBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // RootUI is set before any Bind call, since those calls take relative paths such as
        // Options/Viewport/Content.
        GameObject root = gameObject.transform.Find("UpUI").gameObject;
        RootUI = root;

        GameObject go = null;
        if (BindProperty("BtnOption", out go))
        {
            Button b = go.GetComponent<Button>();
            if (b != null)
            {
                b.onClick.AddListener(onOptionClick);
            }
        }

        BindProperty("Options", out _Options);

        BindProperty("Options/Viewport/Content", out _Content);
        BindObjectClick("Options/Viewport/Content/Exit", onExitClick);
        BindObjectClick("Options/Viewport/Content/Setting", onSetingClick);
    }

    void onExitClick(GameObject go)
    {
        // 退出游戏
        GameController.Instance.RoomContent.QuitPlayGame(onOptionClick,BLMGameRunState.InRoom);//设置游戏进行状态为房间界面
    }


    void onSetingClick(GameObject go)
    {
        CellInteraction.PopGameSetting.ShowOptions(null);
        // The Settings entry can only be clicked while the panel is open, so this toggle closes
        // the panel behind the pop-up.
        onOptionClick();
    }

    /// <summary>
    /// Finds the name's index in QualitySettings.names and applies it; the true argument also
    /// applies expensive changes such as anti-aliasing. A name with no match leaves the level
    /// unchanged.
    /// </summary>
    void SetQulityLevelFun(string qulityLevelName, bool isGame = false)
    {
        string[] qulityLevelNameArr = QualitySettings.names;
        for (int i = 0; i < qulityLevelNameArr.Length; i++)
        {
            if (string.Equals(qulityLevelNameArr[i], qulityLevelName))
            {
                QualitySettings.SetQualityLevel(i, true);
                if (Application.platform == RuntimePlatform.IPhonePlayer && isGame)
                {
                    // On iPhone, and only when isGame is set, anti-aliasing is forced to 2x after
                    // the switch, overriding the level's own value.
                    QualitySettings.antiAliasing = 2;
                }
                break;
            }
        }
    }

    void onOptionClick()
    {
        showOption(!_Options.activeSelf);
    }


    void showOption(bool show)
    {
        if (show)
        {
            _Options.SetActive(true);
        }
        else
        {
            StartCoroutine(delayHide());
        }

    }

    IEnumerator delayHide()
    {
        yield return new WaitForSeconds(0.2f);
        _Options.SetActive(false);
    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    GameObject _Options;
    GameObject _Content;

}
