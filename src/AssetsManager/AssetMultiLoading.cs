/*
 * Loads a list of bundles one at a time through AssetManager.Request, either synchronously or
 * asynchronously. A list call stores the names, callbacks and mode, then requests the first name.
 * Each later step is driven by the hall's local-asset-loaded event, which HallAssetLoadedEvent
 * matches against the current name; it answers with LoadNextAsset on success or the error callback
 * on failure. Past the last name, Reset clears the state before the finish callback runs. An
 * instance runs one list at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using EventHandleModel;
using HallEvent;

namespace AssetsManager
{
    public class AssetMultiLoading
    {
        /// <summary>
        /// The event listener is added here and stays registered until DestroySelf.
        /// </summary>
        public AssetMultiLoading()
        {
            Init();
        }

        public void Init()
        {
            Reset();
            AddListener();
        }
        /// <summary>
        /// Clears run state and callbacks but keeps the listener and IsAsync; used both when a list
        /// ends and when it is empty.
        /// </summary>
        public void Reset()
        {
            IsLoading = false;
            LoadedAssetIndex = 0;
            OnFinish = null;
            onEveryStart = null;
            OnError = null;
            BundleNames.Clear();
        }

        /// <summary>
        /// Unlike Reset, this also removes the permanent event listener.
        /// </summary>
        public void DestroySelf()
        {
            RemoveListener();
            OnFinish = null;
            onEveryStart = null;
            BundleNames.Clear();
        }

        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListenerPermanently(HNHallEventID.Hall_LocalAssetLoaded_Event, HallAssetLoadedEvent);
          
        }

        private void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListenerPermanently(HNHallEventID.Hall_LocalAssetLoaded_Event, HallAssetLoadedEvent);

            }
        }

        List<string> BundleNames = new List<string>();
        /// <summary>
        /// Requests one bundle synchronously after firing onEveryStart. It does not set IsLoading,
        /// so on its own its completion event is ignored by HallAssetLoadedEvent.
        /// </summary>
        public void LoadAsset(string BundleName, CallBack onFinish = null)
        {
            OnStartLoad(BundleName);
            AssetManager.Instance.Request(BundleName, onFinish:onFinish,Sync:true);
        }
        private void DoLoadAssetAsync(string BundleName, CallBack onFinish = null)
        {
            OnStartLoad(BundleName);
            AssetManager.Instance.Request(BundleName, onFinish:onFinish,Sync:false);
        }
        private bool IsLoading = false;
        private bool IsAsync = false;

        int LoadedAssetIndex;
        CallBack OnFinish;
        CallBackArg<string> onEveryStart;
        CallBackArg<string> OnError;
        /// <summary>
        /// Rejects a new list while one is running. The names are copied into the instance list and
        /// the run starts at index 0; an empty list resets and calls onFinish at once.
        /// </summary>
        public void LoadAsset(List<string> BundleNames, CallBack onFinish = null, CallBackArg<string> onEveryStart = null, CallBackArg<string> error = null)
        {
            if (IsLoading)
            {
                Debug.LogError("is loading Asset:" + HNNetToolKit.Instance.Print(this.BundleNames));
                return;
            }
            IsLoading = true;
            this.BundleNames.Clear();
            this.BundleNames.AddRange(BundleNames);
            LoadedAssetIndex = 0;
            OnFinish = onFinish;
            this.onEveryStart = onEveryStart;
            OnError = error;
            IsAsync = false;
            if (this.BundleNames.Count == 0)
            {
                Reset();
                if (onFinish != null)
                    onFinish();
                return;
            }
            string BundleName = BundleNames[LoadedAssetIndex];
            LoadAsset(BundleName);
        }


        /// <summary>
        /// Same flow as the synchronous list call, but IsAsync makes LoadNextAsset keep issuing
        /// asynchronous requests.
        /// </summary>
        public void LoadAssetAsync(List<string> BundleNames, CallBack onFinish = null, CallBackArg<string> onEveryStart = null, CallBackArg<string> error = null)
        {
            if (IsLoading)
            {
                Debug.LogError("is loading Asset:" + HNNetToolKit.Instance.Print(this.BundleNames));
                return;
            }
            IsLoading = true;
            this.BundleNames.Clear();
            this.BundleNames.AddRange(BundleNames);
            LoadedAssetIndex = 0;
            OnFinish = onFinish;
            this.onEveryStart = onEveryStart;
            OnError = error;
            IsAsync = true;
            if (this.BundleNames.Count == 0)
            {
                Reset();
                if (onFinish != null)
                    onFinish();
                return;
            }
            string BundleName = BundleNames[LoadedAssetIndex];
            DoLoadAssetAsync(BundleName);
        }
        /// <summary>
        /// Advances the index. Past the end it saves OnFinish, resets, then calls the saved copy,
        /// so the callback finds an idle instance and may start a new list. With three names, the
        /// third success moves the index from 2 to 3 and ends the run.
        /// </summary>
        public void LoadNextAsset()
        {
            LoadedAssetIndex++;
            if (LoadedAssetIndex >= BundleNames.Count)
            {
                if (OnFinish != null)
                {
                    CallBack finish = OnFinish;
                    Reset();
                    finish();
                }
                else
                {
                    Reset();
                }
            }
            else
            {
                string BundleName = BundleNames[LoadedAssetIndex];
                if (IsAsync)
                    DoLoadAssetAsync(BundleName);
                else
                    LoadAsset(BundleName);
            }
        }

        private void OnStartLoad(string Current)
        {
            HNLogger.Log("开始加载:" + Current, "AssetMultiLoading", "OnStartLoad");
            if (onEveryStart != null)
                onEveryStart(Current);
        }


        /// <summary>
        /// Gives the name at the current index only during a run with the index in range; otherwise
        /// it returns an empty string.
        /// </summary>
        public string CurrentBundleName
        {
            get
            {
                if (IsLoading && BundleNames.Count > 0 && LoadedAssetIndex >= 0 &&
                     LoadedAssetIndex < BundleNames.Count)
                    return BundleNames[LoadedAssetIndex];
                return string.Empty;
            }
        }
        /// <summary>
        /// Ignores events for other bundles. On failure the index is not advanced and IsLoading
        /// stays set until Reset, so no further bundle is requested.
        /// </summary>
        private void HallAssetLoadedEvent(IEvent evt)
        {
            HNHallLocalAssetLoadedEvent myevt = evt as HNHallLocalAssetLoadedEvent;
            if (CurrentBundleName != myevt.LoadedBundel)
                return;
            if (myevt.isSuccess)
                LoadNextAsset();
            else
            {
                if (OnError != null)
                    OnError(myevt.LoadedBundel);
            }
        }
    }
}
