/*
 * Shows a notice pop-up whose title, content, name and date come from a NoticeConfig. On close it
 * either just destroys itself or, when the config disallows login, quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientPlat;
using Common;
using CellInteraction;
using HallEvent;
using EventHandleModel;

public class NoticeController : UIPageBase
{
    public Text _Title;
    public Text _Content;
    public Text _Name;
    public Text _Date;

    NoticeConfig config;

    public NoticeController()
    {
        type = UIType.PopUp;
    }

    public static void ShowNitice(NoticeConfig config)
    {
        NoticeController notice = Create<NoticeController>("UIPrefabs/NoticeUI");
        notice.Config = config;
    }

    /// <summary>
    /// With no config, or one that allows login, the pop-up is destroyed; otherwise the application
    /// quits, provided the controller is alive.
    /// </summary>
    public void OnClose()
    {
        if (config != null)
        {

            if (config._bCouldLogin)
            {
                Pop();
            }
            else if (GameController.Alive)
            {
                GameController.Instance.OnApplicationQuit();
            }
        }
        else
        {
            Pop();
        }

    }

    public void  Pop()
    {
        DestroyObject(gameObject);
    }

    /// <summary>
    /// Setting the config fills all four text fields at once; a null config leaves them unchanged.
    /// </summary>
    public NoticeConfig Config
    {
        set
        {
            config = value;
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        if (config != null)
        {
            _Title.text = config._title;
            _Content.text = config._content;
            _Name.text = config._name;
            _Date.text = config._date;
        }
    }

    public void OnExit()
    {
        if (GameController.Alive)
        {
            GameController.Instance.OnApplicationQuit();
        }
    }



	/// <summary>
	/// These setters write straight to the text fields and leave config untouched, so OnClose still
	/// follows the last config set.
	/// </summary>
	public string Title{ set{ _Title.text = value;}}
	public string Content{ set{ _Content.text = value;}}
	public string Name{ set{ _Name.text = value;}}
	public string Date{ set{ _Date.text = value;}}
}
