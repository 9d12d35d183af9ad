/*
 * Makes sure the game UI prefab carries its view and controller components, adding each one to its
 * named child only when it is missing. FB_GameFacade is added after all the views, and its PlayBG
 * is then called through the singleton.
 */
using UnityEngine;
using HundredBeef;

namespace FourBeef
{
    /// <summary>
    /// 这个类是给预设添加脚本的，当缺少脚本的时候就给
    /// </summary>
    public class FB_ScriptAdder : MonoBehaviour
    {
        void Awake()
        {
            AddScriptNotExist<FB_UIActionController>(transform);
            AddScriptNotExist<FB_GoldEffect>(transform);
            AddScriptNotExist<FB_ButtonsFunc>(FindTransformByName("BottomUI"));
            AddScriptNotExist<FB_CardView>(FindTransformByName("BottomUI"));
            AddScriptNotExist<FB_CardResultView>(FindTransformByName("TopUI"));
            AddScriptNotExist<FB_HistoryView>(FindTransformByName("TopUI/PopUpWindow"));
            AddScriptNotExist<FB_RulesView>(FindTransformByName("TopUI/PopUpWindow"));
            AddScriptNotExist<FB_SettlUIView>(FindTransformByName("TopUI/PopUpWindow"));

            // Covers the four seat panels, User0 to User3.
            for (int i = 0; i < 4; i++)
            {
                string userTransformName = "BottomUI/UserInfo/User" + i;
                AddScriptNotExist<FB_UserDataView>(FindTransformByName(userTransformName));
            }

            AddScriptNotExist<FB_GameFacade>(transform);

            // 背景音乐
            FBTools_SingletonMono<FB_GameFacade>.GetInstance.PlayBG();      
        }

        void AddScriptNotExist<T>(Transform trans) where T :Component
        {
            T temp = trans.GetComponent<T>();

            // If the lookup failed, trans is null and the GetComponent call above throws, so the
            // logged error is followed by an exception.
            if(temp == null)
            {
                trans.gameObject.AddComponent<T>();
            }
        }

        Transform FindTransformByName(string name)
        {
            Transform temp = transform.Find(name);

            if(temp == null)
            {
                // Logs the error and still returns null; callers get no fallback.
                Debug.LogError("找不到名为："+name+"的物体");
            }

            return temp;
        }

    }
}
