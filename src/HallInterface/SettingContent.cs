/*
 * Entry point for the settings screen. RequestEnter reuses the SettingView already registered with
 * the controller, or creates it from its prefab and registers it, and userInfo exposes the current
 * user's details from UserContent to the view.
 */
using UnityEngine;
using CellInteraction;
using DG.Tweening;
using Common;
using UserInterface;

namespace HallInterface
{
    public class SettingContent : GameContent 
    {
        public override UIPageBase RequestEnter(object o)
        {
            return GetSettingView();
        }

        private UIPageBase GetSettingView()
        {
            SettingView view = gameController.GetPage<SettingView>();
            if(view == null )
            {
                view = UIPageBase.Create<SettingView>("UIPrefabs/SettingUI");
                gameController.AddPage<SettingView>(view);
            }
            else
            {
                view.Show() ;
            }
            return view;
        }

        public UserInfo userInfo { get { return gameController.GetContent<UserContent>().Detail; } }
    }
}
