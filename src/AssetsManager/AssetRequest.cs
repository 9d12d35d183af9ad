/*
 * Holds one bundle load request: the AssetInfo, an optional asset name and type, and the loaded
 * target object. A caller registers the main callback, any extra callbacks and a finish action.
 * ReadCallBack then fires them in that order. DestroySelf clears all of them and the target, so
 * the request holds no references once it is done.
 */
using System;
using System.Collections.Generic;
using Tools;

namespace AssetsManager
{
    /// <summary>
    /// 资源加载请求
    /// One request for a bundle and, optionally, one asset of the given type in it. The
    /// callbacks run once, through ReadCallBack, after the load.
    /// </summary>
    public class AssetRequest
    {
        public AssetInfo info;
        public string assetName = string.Empty;
        public Type type;
        public UnityEngine.Object target;
        public string ErrorTip = string.Empty;

        private CallBackArg<AssetRequest> callback;
        private List<CallBackArg<UnityEngine.Object>> otherCallbacks = new List<CallBackArg<UnityEngine.Object>>();
        private CallBack onFinished;

        public AssetRequest(AssetInfo info, CallBackArg<AssetRequest> callback)
        {
            this.info = info;
            this.callback = callback;
        }

        public void SetOnFinished(CallBack onFinish)
        {
            onFinished = onFinish;
        }

        /// <summary>
        /// Null callbacks are never stored, so ReadCallBack can invoke every entry without checking
        /// it.
        /// </summary>
        public void AddOtherCallback(CallBackArg<UnityEngine.Object> call)
        {
            if (call != null)
            {
                otherCallbacks.Add(call);
            }
        }

        /// <summary>
        /// Target is read only after the main callback returns, so an object that callback stores
        /// in target reaches every extra callback.
        /// </summary>
        public void ReadCallBack()
        {
            if (callback != null)
            {
                callback(this);
            }
            for (int i = 0; i < otherCallbacks.Count; i++)
            {
                otherCallbacks[i](target);
            }
            if (onFinished != null)
            {
                onFinished();
            }
        }

        public void DestroySelf()
        {
            callback = null;
            otherCallbacks.Clear();
            onFinished = null;
            target = null;
        }
    }
}
