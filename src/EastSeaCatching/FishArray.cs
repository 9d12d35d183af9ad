/*
 * Plays fish formations on scene-switch events. ShowArray speeds out current fish, starts the
 * scene transition with SetArray as callback and keeps the event data. SetArray maps scene_kind 0
 * to 4 to one of five FishArrayBase singletons and draws it. FinishArray ends the last drawn
 * formation. Handlers are registered only through Init.
 */
using EventHandleModel;
using Tools;
using System;

namespace EastSeaCatching
{
    public class FishArray
    {
        private static FishArray _instance;

        public static FishArray instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FishArray();
                }
                return _instance;
            }
        }

        CMD_S_SwitchScene sceneData;
        FishArrayBase currentArray;
        public void Init()
        {
            AddListener();

        }


        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.FishArry, ShowArray, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(DataEventID.FishArryEnd, FinishArray, false);
        }

        public void ShowArray(IEvent i)
        {
            CMD_S_SwitchSceneEvent ie = i as CMD_S_SwitchSceneEvent;
            FishManager.instance.SetFastFish();
            if (ie.data.scene_kind == 0)
            {
                UnityEngine.Debug.LogError("fuck-....ie.data.scene_kind == 0");
            }
            FishGameScene.instance.NextScene(ie.data.Scene_Style_, SetArray);
            // sceneData is stored after NextScene is called, so SetArray relies on the callback
            // running later rather than inside NextScene.
            sceneData = ie.data;
        }

        void SetArray()
        {
            switch (sceneData.scene_kind)
            {
                case 0:
                    currentArray = FishArray1.GetInstance();

                    break;
                case 1:
                    currentArray = FishArray2.GetInstance();
                    break;
                case 2:
                    currentArray = FishArray3.GetInstance();
                    break;
                case 3:
                    currentArray = FishArray4.GetInstance();
                    break;
                case 4:
                    currentArray = FishArray5.GetInstance();
                    break;
                // Any other scene_kind leaves currentArray unchanged and redraws it with the new
                // data.
                default:
                    break;
            }

            currentArray.Draw(sceneData);
        }

        void FinishArray(IEvent i)
        {
            UnityEngine.Debug.LogError("FinishArray");
            // Nothing happens if no formation has been drawn yet.
            if (currentArray != null)
            {
                currentArray.Finish();
            }
        }
    }
}
