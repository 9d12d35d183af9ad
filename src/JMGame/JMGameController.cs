/*
 * Keeps one global controller holding the views and contents plus the shared user info, and hands
 * them out by enum key. The first access to Instance creates a GameObject with this component and
 * adds the three content objects; views are added through RegistView. DestroySelf tears down the
 * shared managers and contents and destroys the controller.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 控制器的作用： 
 * 1、创建所有全局对象  
 * 2、让这些对象互相完成事件的侦听 
 * 其中有用的方法： 
 * 1、AddController  创建所有控制器对象 
 * 2、Instance:设置为单利模式，可以直接调用
 * 
 */ 
namespace JMGame{
	public class JMGameController : MonoBehaviour {
		private static JMGameController instance;
		public Dictionary<PageEnum,ViewBase> DicView;
		public Dictionary<ContentEnum,ContentBase> DicContent;
		private static object _mutex = new object();
		public JewelsMazeProperty UserInfo;
		public static JMGameController Instance
		{
			get{
				// Double-checked under a lock so one controller is built; after DestroySelf,
				// Unity's null comparison treats the destroyed object as null and a new controller
				// is created on the next access.
				if( instance == null){
					lock(_mutex){
						if( instance == null){
							GameObject controller = new GameObject("GDController");
							instance = controller.AddComponent<JMGameController>();
							instance.AddAllContent();
						}
					}
				}
				return instance;
			}
		}
		public JMGameController(){
			DicView = new Dictionary<PageEnum,ViewBase>(); 
			DicContent = new Dictionary<ContentEnum, ContentBase> ();
			UserInfo = new JewelsMazeProperty ();
		}
		//添加content到字典
		private void AddAllContent(){
			DicContent.Add (ContentEnum.JewelsMazeContent,new JewelsMazeContent());
			DicContent.Add (ContentEnum.BetPanelContent, new BetPanelContent ());
			DicContent.Add (ContentEnum.GamePlayContent, new GamePlayContent ());
		}
		public ViewBase GetViewPage(PageEnum pageName) {
			// Returns null for an empty dictionary or missing key; otherwise the loop finds the
			// key.
			if (DicView.Count == 0) {
				return null;
			}
			if (!DicView.ContainsKey (pageName)) {
				return null;
			}
			foreach (PageEnum item in DicView.Keys) {
				if (item == pageName) {
					return DicView [item];
				}
			}
			return null;
		}
		public ContentBase GetContentPage(ContentEnum contentName) {
			if (DicContent.Count == 0) {
				return null;
			}
			if (!DicContent.ContainsKey (contentName)) {
				return null;
			}
			foreach (ContentEnum item in DicContent.Keys) {
				if (item == contentName) {
					return DicContent [item];
				}
			}
			return null;
		}
		public void RegistView(PageEnum pageName,ViewBase view) {
			if( DicView == null) {
				return;
			}
			// Dictionary.Add throws on a key that is already registered.
			DicView.Add( pageName, view );
		}	
		public void RegistContent(ContentEnum contentName,ContentBase content) {
			if( DicContent == null) {
				return;
			}
			DicContent.Add( contentName, content );
		}	
		public void DestroySelf(){
			// A NullReferenceException in any step is logged and skips the later steps, but the
			// GameObject is still destroyed.
			try{
				Tools.HNSingleton<GameConfig>.Instance.DelMe();
				LocalResourcesManager.Instance.Destroy();
				DicContent[ContentEnum.JewelsMazeContent].Dispose();
				DicContent[ContentEnum.BetPanelContent].Dispose();
				DicContent[ContentEnum.GamePlayContent].Dispose();
			}catch(System.NullReferenceException){
				Debug.Log("！！！");
			}
			Destroy (instance.gameObject);
		}
	
	}
}
