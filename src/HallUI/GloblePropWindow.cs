/*
 * Builds one persistent prompt window and keeps it reachable through a static instance. CheckLoad
 * creates the window from the "UI/PropWindow" resource when none exists, and adds an EventSystem
 * when the scene has none. Start finds the "Canvas" child, keeps the object across scene loads and
 * sets LoadOver. Each Load method copies a prefab under that Canvas and attaches its own
 * controller component. Because of this, the Load methods can only run after Start has found the
 * Canvas.
 */
using UnityEngine;
using Tools;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace HallUI
{
	//全局窗口加载器，主要用于加载提示类窗口
	public class GloblePropWindow : MonoBehaviour {
		/// <summary>
		/// Set in Awake, so the most recently awakened component becomes the instance.
		/// </summary>
		public static GloblePropWindow Instance;
		/// <summary>
		/// Becomes true only at the end of Start, after Canvas has been looked up.
		/// </summary>
		public bool          LoadOver = false; //加载好了吗？
		/// <summary>
		/// Stays null until Start runs, so a Load method called earlier places its panel at the
		/// scene root.
		/// </summary>
		Transform             Canvas   = null;
		public float          lastTimeOpenMail;
		void Awake(){
			Instance = this;
		}
		public static void CheckLoad()
		{
			
			// AddComponent below runs Awake at once, which sets Instance before the EventSystem
			// step uses Instance.transform.
			if(Instance==null)
			{
				// The object from the cache is copied again by Instantiate, and only that copy
				// gets the component.
				GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/PropWindow");
				GameObject obj    = GameObject.Instantiate(prefab) as GameObject;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localScale       = Vector3.one;
				obj.transform.localPosition    = Vector3.zero;
				obj.AddComponent<GloblePropWindow>();
			}
			
			// Without an EventSystem the UI would receive no clicks or touches, so one is built
			// with a forced-active standalone module and a touch module.
			if(!GameObject.FindObjectOfType<EventSystem>())
			{
				GameObject go = new GameObject("EventSystem");
				go.AddComponent<EventSystem>();
				go.AddComponent<StandaloneInputModule>().forceModuleActive = true;
                go.AddComponent<TouchInputModule>();
                // As a child of the window, it survives scene loads once Start has called
                // DontDestroyOnLoad.
                go.transform.SetParent(GloblePropWindow.Instance.transform);
			}

		}
		void Start(){
			// Any code that reads this field before Start runs gets 0, not -300.
			lastTimeOpenMail = -300;
			Canvas = this.transform.Find("Canvas");
			DontDestroyOnLoad(this.gameObject);
			LoadOver = true;
		}
		void LoadTextTip()//显示文字提示
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/TextTip");;
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			// SetParent keeps the world position by default, so the local values are reset only
			// after parenting.
			rect.SetParent(Canvas);
			UGUITools.ResetRectTransform(rect);
			rect.localScale = Vector3.one;
			rect.localEulerAngles = Vector3.zero;
			rect.localPosition = Vector3.zero;
			obj.AddComponent<TextTip>();
		}

		void LoadTextPop()//显示文字提示
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/TextPop");;
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(Canvas);
			UGUITools.ResetRectTransform(rect);
			rect.localScale = Vector3.one;
			rect.localEulerAngles = Vector3.zero;
			rect.localPosition = Vector3.zero;
			obj.AddComponent<TextPop>();
		}
		void LoadBoxTip() //显示BoxTip提示
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/BoxTip");
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(Canvas);
			// Zero scale leaves the box invisible until something scales it up.
			rect.localScale = Vector3.zero;
			rect.localEulerAngles = Vector3.zero;
			rect.localPosition = Vector3.zero;
			// With zero sizeDelta, the rect matches its anchors' area.
			rect.sizeDelta = new Vector2(0,0);
			obj.AddComponent<UIShowBox>();
		}

		void LoadQuitGameTip()//显示退出游戏提示
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/QuitGameTip");
			GameObject obj    = GameObject.Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(Canvas);
			rect.localScale = Vector3.zero;
			rect.localEulerAngles = Vector3.zero;
			rect.localPosition = Vector3.zero;
			obj.AddComponent<UIQuitGameControl>();
		}
		void LoadSoungSetting()//加载音效设置面板
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/SoundSettingTip");
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.name = "SoundSettingTip";
			rect.SetParent(Canvas);
			rect.localScale = Vector3.zero;
			rect.localEulerAngles = Vector3.zero;
			rect.localPosition = Vector3.zero;
			obj.AddComponent<SystemSettingUI>().enabled = true;
		}



		void LoadSysNoticePanel()//加载系统公告面板
		{
			GameObject prefab;
			prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/SysNotice");
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(Canvas);
			// The Vector2 becomes a position with z of 0, placing the notice 300 units up the
			// Canvas's local y axis.
			rect.localPosition = new Vector2(0,300);
			rect.localScale = Vector3.zero; 
			rect.localEulerAngles = Vector3.zero;
			rect.gameObject.SetActive(true);
			obj.AddComponent<RealSysNoticeControl>();
		}

		void LoadGameSettingWindow()
		{
			GameObject prefab = HNSingleton<ResourceCacheManager>.Instance.InstantiateResources("UI/GameSettingWindow");
			GameObject obj = Instantiate(prefab) as GameObject;
			RectTransform rect = obj.GetComponent<RectTransform>();
			rect.SetParent(Canvas);
			rect.localScale = Vector3.zero;
			rect.localEulerAngles = Vector3.zero;
			rect.sizeDelta = Vector2.zero;
			rect.localPosition = Vector3.zero;
			rect.gameObject.SetActive(true);
			obj.AddComponent<UIGameSettingWindow>();
		}

        void LoadGetRewardWindow()
        {
            //获取奖励界面
            GameObject prefab = Resources.Load<GameObject>("UI/PopRewardWindow");
            GameObject obj = Instantiate(prefab) as GameObject;
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.SetParent(Canvas);
            rect.localScale = Vector3.zero;
            rect.localEulerAngles = Vector3.zero;
            rect.sizeDelta = Vector2.zero;
            rect.localPosition = Vector3.zero;
            rect.gameObject.SetActive(true);
        }
	}
}
