/*
 * Loads one asset bundle asynchronously from a local file and reports the outcome through a
 * callback. Create builds a persistent host GameObject, Init stores the request and callback, and
 * StartLoad starts a background read of LoadPath. LoadFinished XOR-decodes the bytes and moves to
 * the main thread. There a coroutine waits for the manifest when needed, reuses a cached bundle or
 * builds one from memory, and ReadyFinished then calls the callback. Failures set HaveError and
 * Error before that callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tools;

/// <summary>
/// Classes Name:			AssetLoading
/// Description:		资源异步加载类
/// </summary>
namespace AssetsManager
{

    public class AssetLoading : MonoBehaviour, Common.IDestroy, IAssetLoading
    {
        public AssetRequest request { get; set; }
        private CallBackArg<IAssetLoading> _OnCallBack;

        public string LoadPath { get; set; }

        public bool isLoadingAssetBundleManifest { get; set; }

        private bool isFinished = false;

        public AssetLoadingError Error { get; set; }
        public bool HaveError { get; set; }

        /// <summary>
        /// Set in StartLoad, so the time ReadyFinished logs spans reading, decoding and bundle
        /// creation.
        /// </summary>
        private float nowTime;//记录加载耗时
        /// <summary>
        /// The host object is kept across scene loads; DestroySelf is what removes it.
        /// </summary>
        public static AssetLoading Create()
        {
            GameObject mgrObj = new GameObject();
            AssetLoading mgr = mgrObj.AddComponent<AssetLoading>();
            UnityEngine.Object.DontDestroyOnLoad(mgrObj);
            return mgr;
        }

        public void Init(AssetRequest request, CallBackArg<IAssetLoading> callback)
        {
            this.request = request;
            this._OnCallBack = callback;
            this.gameObject.name = "AssetLoading:" + this.request.info.AssetBundleName;
        }
        /// <summary>
        /// LoadPath must be set first: it names the file, and GetProcess also uses it as the key to
        /// query read progress.
        /// </summary>
        public void StartLoad()
        {
            string msg = string.Format("开始加载 AssetBundle:{0},LoadPath:{1}", request.info.AssetBundleName, LoadPath);
            HNLogger.Log(msg, "AssetLoading", "StartLoad");
            nowTime = Time.realtimeSinceStartup;
            Tools.HNReadFile.StartRead(LoadPath, LoadFinished);
        }
    #region 已实现的多线程IO
        private byte[] data;
        private float CreatProcess;
        private bool ReadByteFinished = false;

        /// <summary>
        /// Maps two stages onto 0..1: reading fills the first half and creation the second. A read
        /// at 40% gives 0.2. With ReadByteFinished set, creation at 60% gives 0.5 + 0.3 = 0.8. With
        /// neither stage active it reports 0.5.
        /// </summary>
        public float GetProcess()
        {
            if (ReadByteFinished)
                return 0.5f + CreatProcess * 0.5f;
            else if (HNReadFile.IsReading(LoadPath))
                return HNReadFile.GetReadProcess(LoadPath) * 0.5f;
            return 0.5f;
        }




        /// <summary>
        /// Read callback from the multithreaded IO. Both outcomes go through
        /// Loom.DispatchToMainThread because StartCoroutine and AssetBundle creation have to run on
        /// Unity's main thread.
        /// </summary>
        private void LoadFinished(HNReadFile read)
        {
            if (read.haveError)
            {
                HaveError = true;
                Error = AssetLoadingError.IOError;
                request.ErrorTip = "读文件异常";
                Loom.DispatchToMainThread(ReadyFinished, false, true);
                return;
            }
            HNLogger.Log("读取本地二进制文件完成", "AssetLoading", "LoadFinished");
            data = read.data;
            // XOR with the same key undoes the encoding in place, leaving plain bundle bytes in
            // data.
            EncryptBundleEditor.packXor(data, data.Length, EncryptBundleEditor.secret);
            Loom.DispatchToMainThread(StartLoading, false, true);
        }

        private void StartLoading()
        {
            StartCoroutine(LoadAssetBundle());
        }
        /// <summary>
        /// Unless this loader is fetching the manifest itself, this polls each frame for
        /// AssetManager's manifest. It fails with CreatError after about 3 seconds of accumulated
        /// deltaTime.
        /// </summary>
        IEnumerator LoadAssetBundle()
        {
            HNLogger.Log("开始生成资源包", "AssetLoading", "LoadAssetBundle");
            if (!isLoadingAssetBundleManifest && (AssetManager.Instance.AssetBundleManifestObject == null) && !isLoadingAssetBundleManifest)
            {
                float waiting = 0f;
                while (AssetManager.Instance.AssetBundleManifestObject == null)
                {
                    waiting += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                    if (waiting > 3f)
                    {
                        HNLogger.ErrorInfo("load AssetBundleManifestObject fail:", "AssetLoading", "LoadAssetBundle");
                        isFinished = true;
                        HaveError = true;
                        Error = AssetLoadingError.CreatError;
                        request.ErrorTip = "创建资源异常";
                        ReadyFinished();
                        yield break;
                    }
                }
            }
            string assetBundleName = request.info.AssetBundleName;
            // Waiting for the inner coroutine keeps the callback after creation; any errors it
            // records are reported by the same ReadyFinished call.
            yield return StartCoroutine(LoadAssetBundleInternal(assetBundleName));
            isFinished = true;
            ReadyFinished();//确定自己已经加载成功
            //加载Asset的AB包的依赖文件不再这里处理
        }
        /// <summary>
        /// On a cache hit with the same name, the cached AssetInfo gains a reference and replaces
        /// request.info, and data is not used. Otherwise the bundle is built from memory while
        /// CreatProcess tracks its progress for GetProcess.
        /// </summary>
        private IEnumerator LoadAssetBundleInternal(string assetBundleName)
        {
            AssetInfo cache = AssetManager.Instance.GetAssetFromCache(assetBundleName);
            if (cache != null)
            {
                if (cache.AssetBundleName == request.info.AssetBundleName)
                {
                    cache.AddRef();
                    request.info = cache;
                    isFinished = true;
                }
                CreatProcess = 1.0f;
                yield break;
            }
            float nowtimetemp = Time.realtimeSinceStartup;
            AssetBundleCreateRequest CreatRequest = AssetBundle.LoadFromMemoryAsync(data);
            data = null;
            while (CreatRequest.progress <= 1.0f)
            {
                CreatProcess = CreatRequest.progress;
                if (CreatRequest.progress < 1.0f)
                    yield return new WaitForEndOfFrame();
                if (!CreatRequest.isDone)
                {
                    yield return new WaitForEndOfFrame();
                    continue;
                }
                else if (CreatRequest.isDone)
                {
                    // On success the bundle goes onto request.info, takes one reference and is
                    // registered with AssetManager; a null bundle is recorded as CreatError.
                    AssetBundle bundle = CreatRequest.assetBundle;
                    if (bundle != null)
                    {
                        yield return new WaitForEndOfFrame();
                        request.info.Bundle = bundle;
                        request.info.AddRef();
                        AssetManager.Instance.AddLoadedAsset(request.info);
                        float loadingtime = Time.realtimeSinceStartup - nowtimetemp;
                        string msg = string.Format("成功创建:{0},耗时:{1} 秒 ", assetBundleName, loadingtime);
                        HNLogger.Log(msg, "AssetLoading", "LoadAssetBundleInternal");
                        break;
                    }
                    else
                    {
                        HaveError = true;
                        Error = AssetLoadingError.CreatError;
                        request.ErrorTip = "创建资源异常";
                        string msg = string.Format("创建:{0}失败！", assetBundleName);
                        HNLogger.Log(msg, "AssetLoading", "LoadAssetBundleInternal");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Common end point for success and failure. It logs total time only when there is no
        /// error, then hands this loader to the callback, which checks HaveError and Error.
        /// </summary>
        private void ReadyFinished()
        {
            if (!HaveError)
            {
                float dis = Time.realtimeSinceStartup - nowTime;
                string msg = string.Format("加载：{0},用时:{1}秒", request.info.AssetBundleName, dis);
                HNLogger.Log(msg, "AssetLoading", "ReadyFinished");
            }
            if (_OnCallBack != null)
            {
                _OnCallBack(this);
            }
        }

        /// <summary>
        /// Requests every bundle the manifest lists as a dependency of assetBundleName; without a
        /// manifest it logs and stops.
        /// </summary>
        IEnumerator LoadDependencies(string assetBundleName)
        {
            if (AssetManager.Instance.AssetBundleManifestObject == null)
            {
                Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
                yield break;
            }

            // Get dependecies from the AssetBundleManifest object..  
            string[] dependencies = AssetManager.Instance.AssetBundleManifestObject.GetAllDependencies(assetBundleName);
            if (dependencies.Length == 0)
            {
                yield break;
            }

            // Record and load all dependencies.  
            for (int i = 0; i < dependencies.Length; i++)
            {
                string bundleName = dependencies[i];
                string msg = string.Format("try to load {0} dependecies assetbundle :{1}", assetBundleName, bundleName);
                HNLogger.Log(msg, "AssetLoading", "LoadDependencies");
                AssetManager.Instance.Request(bundleName);
            }
        }
    #endregion
        /// <summary>
        /// Releases the request and drops the bytes, callback and path, then destroys the host
        /// object made by Create along with this component.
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
            UnityEngine.Object.DestroyObject(this.gameObject);
        }

    }
}
