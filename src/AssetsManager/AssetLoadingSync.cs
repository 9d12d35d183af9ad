/*
 * Loads one asset bundle synchronously inside a single StartLoad call. It reads the whole file,
 * XOR-decodes it with EncryptBundleEditor.secret, then either reuses a cached AssetInfo or builds
 * the bundle with AssetBundle.LoadFromMemory. It then calls the callback given to Init. Init and
 * LoadPath must be set beforehand; failures in bundle creation set HaveError and Error rather than
 * propagating.
 */
using System;
using UnityEngine;
using Tools;

/// <summary>
/// Classes Name:			AssetLoadingSync
/// Description:		同步加载,凡是牵涉到资源同步加载的情况 ，都使用AssetLoadingSync加载。
/// 资源异步加载类,受限于Unity的机制，可能会因为优先级的问题或者一些顺序问题导致实际上的假异步，
/// 在开发中请多注意这方面的细节。
/// </summary>
namespace AssetsManager
{
    /// <summary>
    /// Same IAssetLoading contract as AssetLoading, but a plain object with no GameObject, so there
    /// is no frame waiting and DestroySelf only drops references.
    /// </summary>
    public class AssetLoadingSync : Common.IDestroy,IAssetLoading
    {
 
        public AssetLoadingError Error { get; set; }
        public bool HaveError { get; set; }

        public bool isLoadingAssetBundleManifest { get; set; }
        // 回调函数
        private CallBackArg<IAssetLoading> _OnCallBack;
        // 加载路径
        public string LoadPath { get; set; }
        // 资源引用
        public AssetRequest request { get; set; }
        public void Init(AssetRequest request, CallBackArg<IAssetLoading> callback)
        {
            this.request = request;
            this._OnCallBack = callback;
        }
        private byte[] data;
        private bool isFinished = false;
        /// <summary>
        /// Everything, including the callback, has run by the time StartLoad returns. The steps run
        /// in this order because LoadAssetBundleInternal consumes the decoded data.
        /// </summary>
        public void StartLoad()
        {
            string msg = string.Format("开始加载 AssetBundle:{0},LoadPath:{1}", request.info.AssetBundleName, LoadPath);
            HNLogger.Log(msg, "AssetLoadingSync", "StartLoad");
            nowTime = DateTime.Now;
            data = HNFileTools.ReadFile(LoadPath);
            // Decodes in place with the cyclic XOR that encoded the file.
            EncryptBundleEditor.packXor(data, data.Length, EncryptBundleEditor.secret);
            string assetBundleName = request.info.AssetBundleName;
            LoadAssetBundleInternal(assetBundleName);
            isFinished = true;
            ReadyFinished();
            //加载Asset的AB包的依赖文件不再这里处理
        }

        private DateTime nowTime;
        /// <summary>
        /// A cache hit with the same name takes a new reference on the cached AssetInfo and
        /// replaces request.info without building anything. Otherwise a null bundle or an exception
        /// from LoadFromMemory is caught and turned into CreatError.
        /// </summary>
        private void LoadAssetBundleInternal(string assetBundleName)
        {
            Debug.Log("Load assetbundle:" + assetBundleName);
            AssetInfo cache = AssetManager.Instance.GetAssetFromCache(assetBundleName);
            if (cache != null)
            {
                if (cache.AssetBundleName == request.info.AssetBundleName)
                {
                    cache.AddRef();
                    request.info = cache;
                    isFinished = true;
                }
                return;
            }
            try
            {
                AssetBundle bundle = AssetBundle.LoadFromMemory(data);
                data = null;
                // LoadFromMemory reports failure by returning null, so null is raised as an
                // exception to share the catch path.
                if (bundle == null)
                    throw new Exception("AssetBundle.LoadFromMemory returned null: " + assetBundleName);
                // The new bundle is counted as one reference on request.info before AssetManager
                // receives it.
                request.info.Bundle = bundle;
                request.info.AddRef();
                AssetManager.Instance.AddLoadedAsset(request.info);
                TimeSpan ts = (DateTime.Now - nowTime);
                string msg = string.Format("成功创建:{0},耗时:{1} 秒 ",assetBundleName, ts.TotalSeconds);
                HNLogger.Log(msg, "AssetLoadingSync", "LoadAssetBundleInternal");
            }
            catch (Exception ex)
            {
                HNLogger.Log(ex.Message);
                HaveError = true;
                Error = AssetLoadingError.CreatError;
                request.ErrorTip = "创建资源异常";
                string msg = string.Format("创建:{0}失败！", assetBundleName);
                HNLogger.Log(msg, "AssetLoadingSync", "LoadAssetBundleInternal");
            }
        }

        /// <summary>
        /// Requests each dependency of assetBundleName listed in the manifest; logs and returns
        /// when no manifest is loaded.
        /// </summary>
        private void LoadDependencies(string assetBundleName)
        {
            if (AssetManager.Instance.AssetBundleManifestObject == null)
            {
                Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
                return;
            }

            // Get dependecies from the AssetBundleManifest object..  
            string[] dependencies = AssetManager.Instance.AssetBundleManifestObject.GetAllDependencies(assetBundleName);
            if (dependencies.Length == 0)
            {
                return;
            }

            // Record and load all dependencies.  
            for (int i = 0; i < dependencies.Length; i++)
            {
                string bundleName = dependencies[i];
                string msg = string.Format("try to load {0} dependecies assetbundle :{1}", assetBundleName, bundleName);
                HNLogger.Log(msg, "AssetLoadingSync", "LoadDependencies");
                AssetManager.Instance.Request(bundleName);
            }
        }

        /// <summary>
        /// Logs elapsed wall time since StartLoad only when there is no error, then passes this
        /// loader to the callback, which reads HaveError and Error.
        /// </summary>
        private void ReadyFinished()
        {
            if (!HaveError)
            {
                TimeSpan ts = (DateTime.Now - nowTime);
                string msg = string.Format("加载:{0},耗时:{1} 秒 ", request.info.AssetBundleName, ts.TotalSeconds);
                HNLogger.Log(msg, "AssetLoadingSync", "ReadyFinished");
            }
            if (_OnCallBack != null)
            {
                _OnCallBack(this);
            }
        }

        /// <summary>
        /// Releases the request and drops the other references; unlike AssetLoading there is no
        /// host object to destroy.
        /// </summary>
        public void DestroySelf()
        {
            if (request != null)
            {
                request.DestroySelf();
                request = null;
            }
            data = null;
            _OnCallBack = null;
            LoadPath = null;     
        }
    }
}
