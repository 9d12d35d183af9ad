/*
 * Looks up UI children by relative path under one shared root Transform and fetches their
 * components, logging an error for each missing piece instead of throwing. Callers first pass
 * their own root to SetRootUI. Because the class is a scene-wide singleton, that root stays set
 * for whoever calls next, so each caller sets it again before its own lookups. FindManyObjects
 * resolves a numbered series of names, and the two FindComponet overloads build on the single and
 * numbered lookups, returning null on any failure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FourBeef
{
    /// <summary>
    /// UI查找工具类
    /// </summary>

    public class FBTools_FindGameObject : FBTools_SingletonMono<FBTools_FindGameObject> {

        /// <summary>
        /// Base for every lookup. Only a non-null argument to SetRootUI replaces it.
        /// </summary>
        private Transform RootUI ; 

        private bool RootUINotNull()
        {
            if(RootUI == null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Logs a message that matches K. For a Transform the message names the root. For component
        /// types other than Transform, Image, Button and Text it logs nothing.
        /// </summary>
        private void ReMinder<K>(string name)where K : Component  
        {
            if(typeof(K) == typeof(Transform))
            {
                Debug.LogError("在"+ RootUI.gameObject.name+ "下，找不到名为：" + name + "的transform");
            }
            else if(typeof(K) == typeof(Image))
            {
                Debug.LogError("在" + name + "的transform上，没有Image组件！");
            }
            else if (typeof(K) == typeof(Button))
            {
                Debug.LogError("在" + name + "的transform上，没有Button组件！");
            }
            else if (typeof(K) == typeof(Text))
            {
                Debug.LogError("在" + name + "的transform上，没有Text组件！");
            }

        }

        public Transform FindSingleObject(string name)
        {
            if (RootUINotNull())
            {
                Transform trans = RootUI.Find(name);
                if (trans != null)
                {
                    return trans;
                }
                else 
                {
                    ReMinder<Transform>(name);
                }
            }
            else{
                Debug.LogError("RootUI为空！");               
            }
            return null;
        }

        /// <summary>
        /// Looks up name+0 through name+(Count-1), so name "Card0_" with Count 3 asks for Card0_0,
        /// Card0_1 and Card0_2. The array always has Count slots. At the first missing child it
        /// logs and stops, leaving that slot and every later one null. A Count of 0 gives an empty
        /// array.
        /// </summary>
        public Transform[] FindManyObjects(string name, int Count) 
        {
            if (RootUINotNull())
            {
                Transform[] info = new Transform[Count];
                for (int i = 0; i < Count; i++)
                {
                    string tempName = name + i.ToString();
                    info[i] = RootUI.Find(tempName);
                    if (info[i] == null)
                    {
                        ReMinder<Transform>(tempName);
                        break;
                    }
                }
                return info;
            }
            else
            {
                Debug.LogError("RootUI为空！");               
            }
            return null;
        }

        public void SetRootUI(Transform trans)
        {
            if(trans != null)
            {
                RootUI = trans;
            }
            else
            {
                // A null argument leaves the previous root in place and only shows a popup.
                PopMessageView.Instance.ShowPopMessage("设置RootUI出错：" + trans);
            }
        }

        /// <summary>
        /// Returns null as soon as any child is missing or lacks the component, or when the
        /// root is unset.
        /// </summary>
        public List<K> FindComponet<K>(string name, int Count) where K: Component
        {
            List<K> Menbers = new List<K>();
            Transform[] trans = FindManyObjects(name,Count);
            if (trans == null)
            {
                return null;
            }

            // trans always has Count slots, so a null entry marks the child where FindManyObjects
            // stopped.
            for (int i = 0; i < Count; i++)
            {
                if (trans[i] == null)
                {
                    return null;
                }
                // Components are added in child order, so Menbers[i] is the component just fetched
                // for child i.
                Menbers.Add(trans[i].GetComponent<K>());
                if (Menbers[i] == null)
                {
                    ReMinder<K>(trans[i].gameObject.name);
                    return null;
                }
            }
            return Menbers;
        }

        /// <summary>
        /// Returns null when the child or the component is missing.
        /// </summary>
        public K FindComponet<K>(string name) where K : Component
        {
            Transform trans = FindSingleObject(name);
            if (trans == null)
            {
                return null;
            }
            // GetComponent runs twice, once to test the result and once to return it.
            if (trans.gameObject.GetComponent<K>() == null)
            {
                ReMinder<K>(name);
                return null;
            }
            return trans.gameObject.GetComponent<K>();
        }
    }
}
