/*
 * Routes server scene-switch events to one of five fish formations and keeps track of the one
 * currently shown. Init must run first, so that the FishArry and FishArryEnd events reach
 * ShowArray and FinishArray. ShowArray stores the scene data and asks FishGameScene to change
 * scene, passing SetArray as the callback. SetArray picks the formation by scene_kind and draws
 * it. FinishArray tears that formation down, and StopMove and BeginMove pass pause requests on to
 * whichever formation is live.
 */
using UnityEngine;

namespace WuKongWithSeaEx
{
    /// <summary>
    /// 鱼阵
    /// </summary>
    public class FishArray
    {
        /// <summary>
        /// Created lazily by the instance getter, with no locking, and shared by every caller.
        /// </summary>
        private static FishArray _instance = null;

        /// <summary>
        /// 当前鱼阵鱼的数据
        /// </summary>
        CMD_S_SwitchScene sceneData;

        /// <summary>
        /// 当前鱼阵
        /// </summary>
        FishArrayBase currentArray = null;

        public FishArray()
        {
        }

        /// <summary>
        /// 鱼阵管理实例
        /// </summary>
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
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Without this call, no formation is ever shown or removed.
            AddListener();
        }

        void AddListener()
        {
            EventHandleModel.EventCenter.Instance.AddEventListener(DataEventID.FishArry, ShowArray);
            EventHandleModel.EventCenter.Instance.AddEventListener(DataEventID.FishArryEnd, FinishArray);
        }
        /// <summary>
        /// 更新鱼阵
        /// </summary>
        public void ShowArray(EventHandleModel.IEvent i)
        {
            CMD_S_SwitchSceneEvent iEvent = i as CMD_S_SwitchSceneEvent;

            FishManager.instance.SetFastFish();
            if (iEvent.data.scene_kind == 0)
            { 
               Debug.LogError("f");
            }
            // SetArray is the completion callback and reads sceneData, which is only stored on the
            // next line, so it relies on being invoked after NextScene returns.
            FishGameScene.instance.NextScene(iEvent.data.Scene_Style_, SetArray);
            sceneData = iEvent.data;
        }

        void SetArray()
        {
            // Kinds 0 to 4 map to FishArray1 to FishArray5; any other value leaves currentArray as
            // it was.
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
            }

            currentArray.Draw(sceneData);
        }

        /// <summary>
        /// 移除鱼阵
        /// </summary>
        public void FinishArray(EventHandleModel.IEvent i)
        {
            if (currentArray != null)
            {
                currentArray.Finish();
            }
            // Cleared even when nothing was active, so a repeated end event is harmless.
            currentArray = null;
        }

        /// <summary>
        /// 暂停鱼群（鱼阵）移动
        /// </summary>
        public void StopMove()
        {
            if (currentArray != null) currentArray.StopMove();
        }

        /// <summary>
        /// 开始鱼群（鱼阵）移动
        /// </summary>
        public void BeginMove()
        {
            if (currentArray != null) currentArray.BeginMove();
        }
    }

}
