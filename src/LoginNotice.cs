/*
 * Fetches the login announcement from the platform's notice URL and shows it both in this panel
 * and in a message box. RequestNotice posts the request. The callback parses a JSON object with
 * title, content, sign and time, then on the main thread fills the first LoginNotice found in the
 * scene and grows its scroll content to fit. Closing the panel starts auto-login when this is the
 * first login.
 */
using System.Collections.Generic;
using MiniJSON;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using HallUI;

public class LoginNotice : MonoBehaviour
{ 
	#region proterty & field member
	//显示公告的文本
	[SerializeField]
	private Text title;

	[SerializeField]
	private Text content;

	[SerializeField]
	private Text sign;

	[SerializeField]
	private Text time;
	#endregion
		
	#region mono
	void Awake()
	{
		//让关闭按钮关闭整个面板
		gameObject.transform.Find("Detail/Button").GetComponent<Button>().onClick.AddListener(Close);
	}

	void Start()
	{
		RequestNotice();
	}
	#endregion

	#region method
	private bool CheckTexts()
	{
		return title != null && content != null && sign != null && title != null;
	}

	private void AdjustContentHeight()
	{
		//调整内容的大小
		var scroll = UGUITools.SearchChild<ScrollRect>(gameObject.transform, "Detail/Scroll View");
		if(scroll != null && CheckTexts())
		{
			// The scroll content only grows: preferred heights of 40 + 300 + 30 + 30 = 400 against
			// a current height of 350 give 400, while a total of 200 keeps 350.
			float totalHeight = 0;
			totalHeight += title.preferredHeight;
			totalHeight += content.preferredHeight;
			totalHeight += sign.preferredHeight;
			totalHeight += time.preferredHeight;
			var size = scroll.content.sizeDelta;
			scroll.content.sizeDelta = new Vector2(size.x,  totalHeight > size.y ? totalHeight : size.y );
		}
	}

	private void SetConetnt(List<string> texts)
	{
		// Only a list of exactly four strings, in title, content, sign, time order, is applied;
		// any other count leaves the texts unchanged.
		if(texts.Count == 4)
		{
			title.text = texts[0];
			content.text = texts[1];
			sign.text = texts[2];
			time.text = texts[3];

			AdjustContentHeight();
		}
	}
	#endregion

	#region public
	//请求公告
    public static void RequestNotice()
    {
        string noticeUrl = HNSingleton<ClientPlat.WebConfig>.Instance.getNoticeUrl();
        string url = HNSingleton<ClientPlat.PlatFormConfig>.Instance.PlatformServerConfig._LoginNoticeUrl;
		HNLogger.Log("正在请求公告:" + url);
		// Posts to the platform login notice URL with the message type and platform type as form
		// fields, and the response goes to RequestNoticeCallback.
		HNHttpDwon client = HNHttpDwon.DoPost(url, RequestNoticeCallback);
		client.Tag = "GetSystemMsg1";
		client.AddPostParam("type", "GetSystemMsg1");
        client.AddPostParam("platformType", "2");
        client.StartDown();
    }

	private static void RequestNoticeCallback(HNHttpDwon down)
	{
		// On a request error only an error is logged and nothing is shown.
		if(down.HaveError)
		{
			Debug.LogError("请求出错");
		}
		else
		{
			try
			{
                string msgInfo = down.GetResponseText();
                Dictionary<string,object> noticeResult = HNJson.Deserialize(msgInfo) as Dictionary<string,object> ;
                // A missing key throws, and the catch block rethrows it.
                object title = noticeResult["title"];
                object content = noticeResult["content"];
                object sign = noticeResult["sign"];
                object time = noticeResult["time"];

                List<string> notices = new List<string>();
                notices.Add(title.ToString());
                notices.Add(content.ToString());
                notices.Add(sign.ToString());
                notices.Add(time.ToString());

                // Unity objects are updated only inside the delegate handed to Loom's main-thread
                // dispatch.
                Loom.DispatchToMainThread(delegate()
                {
                    // The panel is looked up at the moment of dispatch, so a notice that arrives
                    // after the panel is gone still shows the message box.
                    LoginNotice panel = FindObjectOfType<LoginNotice>();
                    if (panel != null)
                    {
                        panel.SetConetnt(notices);
                    }
                    MessageBox.Show(content.ToString());
                }, false, true);
            }
            catch(System.Exception)
			{
				throw;
			}
		}
    }

	public void Close()
	{
		transform.gameObject.SetActive(false);
	    // Auto-login runs only on the first login while the game is still in the login state.
	    if (UIQuitGameControl.Instance.isFirstLogin && UIQuitGameControl.RunState == HallUI.GameRunState.InLogin)
	    {
            //登录自动登录
            HallUI.UILoginHallControl loginC = GameObject.Find("LoginUI").GetComponent<HallUI.UILoginHallControl>();
	        if (loginC != null)
	        {
                // The coroutine is started on the login controller because this panel has just
                // been deactivated and cannot run coroutines.
                loginC.StartCoroutine(loginC.AutoLogin());
            }
	        
	    }
	}

	void Update()
	{

	}

    #endregion
}
