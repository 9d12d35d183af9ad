/*
 * Keeps its GameObject alive across scene loads once Start has run.
 */
using UnityEngine;

//再场景中存在于此组件保留该对象不被销毁
public class DontDestroy : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
