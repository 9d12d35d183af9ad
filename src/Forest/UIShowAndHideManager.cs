/*
 * Holds every UIShowAndHide that registered itself in its Start and forwards show or Hide to each
 * one. Items already in that state or mid-tween ignore the call.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Forest
{   //控制开关所有界面
    public class UIShowAndHideManager : MonoBehaviour
    {
        public static UIShowAndHideManager instance = null;

        [HideInInspector]
        //动画控件集合 
        public List<UIShowAndHide> tweens;

        public void Awake()
        {
            instance = this;
        }

        public void show()
        {
            foreach (UIShowAndHide item in tweens)
            {
                item.show();
            }
        }

        public void Hide()
        {
            foreach (UIShowAndHide item in tweens)
            {
                item.Hide();
            }
        }
    }
}
