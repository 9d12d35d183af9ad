/*
 * Keeps one scene instance per component type: GetInstance finds an existing one or creates a
 * GameObject carrying it, and Awake destroys later duplicates.
 */
using UnityEngine;

//帮定到组件上
public class SingletonMono<T> : MonoBehaviour where T : Component
{
	
	private static T instance;
	public static T GetInstance {
		get {
			//如果场景中已经有这个物体，直接获得该物体中的脚本
			if (instance == null) {
				instance = FindObjectOfType<T>();
				//没有的话 创建这个物体，并帮定这个脚本
				if (instance == null) {
					GameObject obj = new GameObject();
					obj.name = typeof(T).Name;
					obj.hideFlags = HideFlags.DontSave;
					instance = obj.AddComponent<T> ();
				}
			}
			return instance;
		}
	}
	
	/// <summary>
	/// A subclass that overrides Awake must call this base method, or the registration and
	/// duplicate removal won't happen.
	/// </summary>
	public virtual void Awake()
	{
		if (instance == null) {
			instance = this as T; 
		}
		else if (instance != this as T) {
			Destroy(this.gameObject);
		}
	}
}
