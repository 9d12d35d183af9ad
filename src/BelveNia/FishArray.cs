/*
 * Switches the fish formation when the server changes scene. After Init registers two listeners, a
 * FishArry event speeds up the current fish, asks the scene to change style with SetArray as its
 * callback, and stores the scene data. SetArray then builds the formation named by scene_kind and
 * draws it, and a FishArryEnd event finishes whichever formation is current.
 */
using EventHandleModel;
using UnityEngine;

namespace BelveNia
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
        /// <summary>
        /// Listeners are registered only here, so no formation appears until Init has run.
        /// </summary>
        public void Init()
        {
            AddListener();

        }

        private void AddListener()
        {
            EventCenter.Instance.AddEventListener(DataEventID.FishArry, ShowArray, false);
            EventCenter.Instance.AddEventListener(DataEventID.FishArryEnd, FinishArray, false);
        }
        CMD_S_SwitchScene sceneData;
        public void ShowArray(IEvent i)
        {
            var ie = i as CMD_S_SwitchSceneEvent;

            FishManager.instance.SetFastFish();

            // Kind 0 is only logged; the scene switch still goes ahead.
            if (ie.data.scene_kind == 0)
            {
                Debug.LogError("fuck-....ie.data.scene_kind == 0");

            }

            FishGameScene.instance.NextScene(ie.data.Scene_Style_, SetArray);

            // SetArray reads sceneData, which is assigned only after NextScene returns, so it
            // draws this event's data only if NextScene runs the callback later.
            sceneData = ie.data;
        }

        private FishArrayBase currentArray;
        private void SetArray()
        {
            // For a scene_kind matching no case, currentArray keeps its previous value, and no
            // formation is drawn.
            switch (sceneData.scene_kind)
            {
                // Each case loads a fresh formation prefab. The previous currentArray is not
                // finished here; that happens only through a FishArryEnd event.
                case (int)FishArray_Type.FishArray1:
                    {
                        currentArray = FishArray1.GetInstance();
                    }
                    break;
                case (int)FishArray_Type.FishArray2:
                    {
                        currentArray = FishArray2.GetInstance();
                    }
                    break;
                case (int)FishArray_Type.FishArray3:
                    {
                        currentArray = FishArray3.GetInstance();
                    }
                    break;
                case (int)FishArray_Type.FishArray4:
                    {
                        currentArray = FishArray4.GetInstance();
                    }

                    break;
                case (int)FishArray_Type.FishArray5:
                    {
                        currentArray = FishArray5.GetInstance();
                    }
                    break;
                default:
                    return;
            }

            currentArray.Draw(sceneData);
        }

        void FinishArray(IEvent i)
        {
            Debug.LogError("FinishArray");
            // This is null only before the first formation is built.
            if (currentArray != null)
            {
                currentArray.Finish();
            }
        }


    }
}
