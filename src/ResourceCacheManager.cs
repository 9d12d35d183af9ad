/*
 * Caches Unity assets (sprites, prefabs, audio clips, materials, fonts and text) by asset name,
 * taking them from asset bundles that AssetManager has already loaded or from Resources. The
 * synchronous getters look in the matching dictionary first and then load from a bundle that is
 * already in AssetManager's cache. RelaodObjectInGame instead sends an asynchronous AssetRequest;
 * its callback fills the dictionary, and the caller's callback travels with the request. The
 * int-index overloads build bundle names from NameId, so SetGameResourceBundleName must run before
 * them. Two separate lists hold caller-registered custom objects and game icons, and the unload
 * methods clear the caches before releasing bundles and unused assets.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Tools;
using EventHandleModel;
using AssetsManager;
using ClientPlat;
using HallEvent;

/// <summary>
/// HNSingleton gives one shared instance, so every caller reads and fills the same dictionaries and
/// lists.
/// </summary>
public class ResourceCacheManager : HNSingleton<ResourceCacheManager>
{
    /// <summary>
    /// Game id that every int-index overload passes to AssetBundleStr.GetGameResourceBundle. It
    /// stays 0 until SetGameResourceBundleName is called.
    /// </summary>
    private int NameId;
    /// <summary>
    /// Keys are bare asset names, not qualified by bundle. Two bundles holding an asset of the same
    /// name share one entry, and whichever is stored first is returned from then on.
    /// </summary>
    Dictionary<string,Sprite> SpriteCache = new Dictionary<string, Sprite>();
    Dictionary<string,GameObject> GameObjectCache = new Dictionary<string, GameObject>();
    Dictionary<string,AudioClip> AudioCache = new Dictionary<string, AudioClip>();
    Dictionary<string, Material> MaterialCache = new Dictionary<string, Material>();
    Dictionary<string, Font> FontCache = new Dictionary<string, Font>();
    Dictionary<string, TextAsset> TextCache = new Dictionary<string, TextAsset>();
    /// <summary>
    /// Objects registered through AddCustomGameObject. GetGameObject searches this list after the
    /// prefab dictionary.
    /// </summary>
    List<GameObject> CustomGameObjectCache = new List<GameObject>();
    /// <summary>
    /// Icons registered through AddGameIcons. They are matched by GameObject.name in
    /// GetGameIconByName.
    /// </summary>
    List<GameObject> GameIcons = new List<GameObject>();
    public ResourceCacheManager()
    {
    }

    public void TrigerLoadedConfig()
    {
        // Raises the loaded event for the config bundle and marks it successful. Nothing is loaded
        // here, so listeners react as if the config bundle had finished loading.
        HNHallLocalAssetLoadedEvent evt = new HNHallLocalAssetLoadedEvent();
        evt.LoadedBundel = AssetBundleStr.Config;
        evt.isSuccess = true;
        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
    }
    public void LoadHallMusic()
    {
        // Reads the saved background-music setting and falls back to "BGM3" when it is missing or
        // empty.
        string bkg = HNDataSave.Instance.GetString("HallBackgroundMusic");
        if (string.IsNullOrEmpty(bkg))
        {
            bkg = "BGM3";
        }
        // Asks AssetManager for the "hall/audioclip" bundle. No clip is stored in AudioCache by
        // this method.
        string path = string.Format("hall/audioclip");
        AssetsManager.AssetManager.Instance.Request(path,null,string.Empty,null,null,true);
    }
    public void PlayHallMusic()
    {
        var bgaudio = "bg";
        // The clip is loaded from Resources under "AudioClip/bg" once and then cached under the
        // key "bg", so later calls skip the load and go straight to playback.
        if (!CheckAudioExits(bgaudio))
        {
            string path = string.Format("AudioClip/{0}",bgaudio);
            AudioClip clip = Resources.Load<AudioClip>(path);
            AudioCache.Add(bgaudio,clip);

        }
        // Playback is looked up by the key "bg" in HNAudioResource, not by the AudioClip object
        // loaded above.
        HNSingleton<HNAudioResource>.Instance.PlayBackground(bgaudio);
    }

    public void LoadAsset(string BundleName, Tools.CallBack onFinish = null)
    {
        // Forwards the bundle name and the optional finish callback to AssetManager unchanged. The
        // other arguments are fixed here.
        AssetsManager.AssetManager.Instance.Request(BundleName,null,string.Empty,null, onFinish, true);
        return;
    }
    #region
    public void AddCustomGameObject(ref GameObject[] gos)
    {
        // Appends every element of the array, so the same object can be added more than once.
        CustomGameObjectCache.AddRange(gos);
    }
    /// <summary>
    /// 销毁自定义GameObject
    /// </summary>
    public void RemoveAllCustomGameObject()
    {
        // The count is taken before the loop. DestroyImmediate with true also permits destroying
        // asset objects, not only scene instances. The list is cleared afterwards so that it holds
        // no destroyed references.
        int count = CustomGameObjectCache.Count;
        for (int i=0;i<count;i++)
        {
            GameObject.DestroyImmediate(CustomGameObjectCache[i],true);
        }
        CustomGameObjectCache.Clear();
    }

    /// <summary>
    /// Linear search that returns the first entry whose name matches, or null. Used only by
    /// GetGameObject(string, string).
    /// </summary>
    GameObject GetCustomGameObject(string name)
    {
        int count = CustomGameObjectCache.Count;
        for (int i = 0; i < count; i++)
        {
            if (name == CustomGameObjectCache[i].name)
            {
                return CustomGameObjectCache[i];
            }
        }
        return null;
    }
    #endregion

    public void AddGameIcons(ref GameObject[] icons)
    {
        GameIcons.AddRange(icons);
    }
    /// <summary>
    /// Returns the first registered icon with a matching name. If none matches, the name is used as
    /// a Resources path, so a name such as "Icons/Game1" also works when no icon was registered.
    /// </summary>
    public GameObject GetGameIconByName(string name)
    {
        int count = GameIcons.Count;
        for (int i = 0; i < count; i++)
        {
            if (GameIcons[i].name == name)
            {
                return GameIcons[i];
            }
        }
        return Resources.Load<GameObject>(name);
    }
    public void RemoveAllGameIcons()
    {
        // Same pattern as RemoveAllCustomGameObject: destroy each icon, allowing assets, then
        // empty the list.
        int count = GameIcons.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject.DestroyImmediate(GameIcons[i], true);
        }
        GameIcons.Clear();
    }

    #region //场景资源预加载
    /// <summary>
    /// 游戏资源包是否在Bundle名
    /// </summary>
    public void SetGameResourceBundleName(int nameID)
    {
        // Every int-index getter and RelaodObjectInGame read NameId, so it must be set before they
        // can resolve the intended game's bundles.
        NameId = nameID;
    }

    public string GetGameResourceBundleName(uint NameID)
    {
        // The id fills both placeholders, so NameID 123 yields "games/123/123". This overload
        // ignores NameId.
        string bundnename = string.Format("games/{0}/{0}", NameID);
        return bundnename;
    }

    public string GetGameResourceBundleName(int GameResIndex = 0)
    {
        // The bundle name depends on both the stored NameId and the index, so one game can span
        // several bundles.
        return AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
    }
    #region// 场景资源预加载
    /// <summary>
    /// Dispatches on T. On a cache hit the callback runs synchronously; on a miss it is handed to
    /// an AssetRequest and runs later. For any T other than Sprite, GameObject, AudioClip, Material
    /// or Font nothing happens and the callback is never invoked.
    /// </summary>
    public void RelaodObjectInGame<T>(string name, CallBackArg<UnityEngine.Object> callback = null, int GameResIndex = 0)
    {
        Type type = typeof(T);
        // The bundle name is computed up front even though only the cache-miss branches use it.
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId,GameResIndex);
        if (type.Equals(typeof(Sprite)))
        {
            if (CheckSpriteExits(name))
            {
                Sprite obj =  GetSprite(name, GameResIndex);
                if (callback != null)
                {
                    callback.Invoke(obj);
                }
            }
            else
            {
                LoadSpriteRequest(BundleName, name, callback);
            }
        }
        else if (type.Equals(typeof(GameObject)))
        {
            if (CheckObjectExits(name))
            {
                GameObject obj = GetGameObject(name, GameResIndex);
                if (callback != null)
                {
                    callback.Invoke(obj);
                }
            }
            else
            {
                LoadObjectRequest(BundleName, name, callback);
            }
        }
        else if (type.Equals(typeof(AudioClip)))
        {
            if (CheckAudioExits(name))
            {
                AudioClip obj =  GetAudio(name, GameResIndex);
                if (callback != null)
                {
                    callback.Invoke((UnityEngine.Object)obj);
                }
            }
            else
            {
                LoadAudioRequest(BundleName, name, callback);
            }
        }
        else if (type.Equals(typeof(Material)))
        {
            if (CheckMaterialExits(name))
            {
                // The name is already in MaterialCache, so GetMaterial returns the cached entry
                // and the index 0 passed here has no effect. The same holds for the Font branch
                // below.
                Material obj =  GetMaterial(name,  0);
                if (callback != null)
                {
                    callback.Invoke((UnityEngine.Object)obj);
                }
            }
            else
            {
                LoadMaterialRequest(BundleName, name, callback);
            }
        }
        else if (type.Equals(typeof(Font)))
        {
            if (CheckFontExits(name))
            {
                Font obj = GetFont(name, 0);
                if (callback != null)
                {
                    callback.Invoke((UnityEngine.Object)obj);
                }
            }
            else
            {
                LoadFontRequest(BundleName, name, callback);
            }
        }
    }

    #endregion


    /// <summary>
    /// Order of lookup: SpriteCache, then the bundle from AssetManager's cache. A missing bundle
    /// entry, a released bundle and an absent sprite each log a message and return null. Only a
    /// successful bundle load is stored.
    /// </summary>
    public Sprite GetSprite(string spriteName, string BundleName)
    {
        if (CheckSpriteExits(spriteName))
        {
            return SpriteCache[spriteName];
        }

        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        if (info == null)
        {
            HNLogger.Log("缓存中不存在资源包:" + BundleName, "ResourceCacheManager", "GetSprite");
            return null;
        }
        AssetBundle bundle = info.Bundle;
        if (bundle == null)
        {
            HNLogger.Log("资源包可能已经释放:" + BundleName, "ResourceCacheManager", "GetSprite");
            return null;
        }

        Sprite sp = bundle.LoadAsset<Sprite>(spriteName);
        if (sp == null)
        {
            string _content = string.Format("资源包:{0} 不包含图片资源:{1}", BundleName, spriteName);
            HNLogger.Log(_content, "ResourceCacheManager", "GetSprite");
            return null;
        }
        // The name was checked as absent at the top and nothing runs in between, so Add cannot hit
        // an existing key here.
        SpriteCache.Add(spriteName, sp);
        return sp;
    }
    public Sprite GetSprite(string spriteName, int GameResIndex = 0)
    {
        if (CheckSpriteExits(spriteName))
        {
            return SpriteCache[spriteName];
        }
        // The bundle is derived from NameId and the index. For example, index 1 asks
        // AssetBundleStr for that game's second resource bundle name.
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
        return GetSprite(spriteName, BundleName);
    }

    public GameObject InstantiateResources(string ObjName)
    {
        // When the platform config enables bundle replacement, the last path segment is looked up
        // in "hall/roombase". "Prefabs/UI/Room" becomes "Room"; a path without '/' gives
        // LastIndexOf -1, so the whole string is used.
        if (HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig.UseAbReplaceResource)
        {
            string name = ObjName.Substring(ObjName.LastIndexOf('/') + 1);
            GameObject go = GetGameObject(name, "hall/roombase");
            if (go == null)
            {
                // Resources.Load is used when the bundle route yields nothing. The loaded prefab
                // itself is returned; no Instantiate happens in this method.
                go = Resources.Load<GameObject>(ObjName);
            }
            return go;
        }
        else
        {
            return Resources.Load<GameObject>(ObjName);
        }
    }
    /// <summary>
    /// 获取资源AB包内的指定Prefab
    /// </summary>
    /// <param name="ObjName"></param>
    /// <returns></returns>
    public GameObject GetGameObject(string ObjName, string BundleName)
    {
        // Order of lookup: prefab cache, custom list, Resources.Load with the BundleName as the
        // path, and finally the loaded bundle. Only a result from the bundle is added to
        // GameObjectCache; hits from the custom list or Resources are not cached.
        if (CheckObjectExits(ObjName))
        {
            return GameObjectCache[ObjName];
        }
        //自定义GameObject
        GameObject go = GetCustomGameObject(ObjName);
        if(go)
        {
            return go;
        }
        go = Resources.Load<GameObject>(BundleName);
        if (go)
        {
            return go;
        }
        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        AssetBundle bundle = null;
        if (info == null)
        {
            HNLogger.Log("缓存中不存在资源包:" + BundleName, "ResourceCacheManager", "GetGameObject");
            return null;
        }
        bundle = info.Bundle;
        if (bundle == null)
        {
            HNLogger.Log("资源包可能已经释放:" + BundleName, "ResourceCacheManager", "GetGameObject");
            return null;
        }
        // A missing bundle entry, a released bundle or a missing prefab is logged and returns
        // null, so callers must handle null.
        GameObject target = bundle.LoadAsset<GameObject>(ObjName);
        if (target == null)
        {
            string _content = string.Format("资源包:{0} 不包含预设体:{1}", BundleName, ObjName);
            HNLogger.Log(_content, "ResourceCacheManager", "GetGameObject");
            return null;
        }
        GameObjectCache.Add(ObjName, target);
        return target;
    }


    /// <summary>
    /// 清除缓存中所有对象
    /// </summary>
    public void CleanUpAllGameObjectCache()
    {
        // Destroys every cached prefab with asset destruction allowed, then clears the dictionary
        // so that no destroyed objects remain as values.
        foreach (var item in GameObjectCache)
        {
            GameObject.DestroyImmediate(item.Value, true);
        }
        GameObjectCache.Clear();
    }

    /// <summary>
    /// 获取游戏目录包下的预设体
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="ObjName">Object name.</param>
    /// <param name="GameResIndex">Game resource index.</param>
    public GameObject GetGameObject(string ObjName, int GameResIndex = 0)
    {
        if (CheckObjectExits(ObjName))
        {
            return GameObjectCache[ObjName];
        }
        // Resolves the current game's bundle from NameId and the index, then uses the full lookup
        // chain of the string overload.
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
        return GetGameObject(ObjName,BundleName);

    }

    /// <summary>
    /// 获取游戏目录包下的音效文件
    /// </summary>
    /// <returns>The audio clip.</returns>
    /// <param name="AudioName">Audio name.</param>
    /// <param name="BundleName">Bundle name.</param>
    public AudioClip GetAudio(string AudioName,string BundleName)
    {
        // Returns a cached clip if present. Otherwise it loads from the already-loaded bundle and
        // returns the clip without storing it; only LoadAudioCallBack and PlayHallMusic fill
        // AudioCache. A missing bundle entry or a released bundle returns null without logging.
        if (AudioCache.ContainsKey(AudioName))
        {
            return AudioCache[AudioName];
        }

        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        if (info == null)
        {
            return null;
        }
        AssetBundle bundle = info.Bundle;
        if (bundle == null)
        {
            return null;
        }
        AudioClip target = bundle.LoadAsset<AudioClip>(AudioName);

        return target;
    }
    /// <summary>
    /// 获取游戏目录包下的音效文件
    /// </summary>
    /// <returns>The audio clip.</returns>
    /// <param name="AudioName">Audio name.</param>
    /// <param name="GameResIndex">Game resource index.</param>
    public AudioClip GetAudio(string AudioName, int GameResIndex = 0)
    {
        if (AudioCache.ContainsKey(AudioName))
        {
            return AudioCache[AudioName];
        }
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
        return GetAudio(AudioName, BundleName);
    }

    public Material GetMaterial(string MaterialName, string BundleName)
    {
        // Same pattern as GetAudio: a bundle load is returned but not stored, and MaterialCache is
        // filled only by LoadMaterialCallback.
        if (MaterialCache.ContainsKey(MaterialName))
        {
            return MaterialCache[MaterialName];
        }

        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        if (info == null)
        {
            return null;
        }
        AssetBundle bundle = info.Bundle;
        if (bundle == null)
        {
            return null;
        }
        Material target = bundle.LoadAsset<Material>(MaterialName);

        return target;
    }

    public Material GetMaterial(string MaterialName, int GameResIndex = 0)
    {
        if (MaterialCache.ContainsKey(MaterialName))
        {
            return MaterialCache[MaterialName];
        }
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
        return GetMaterial(MaterialName, BundleName);
    }

    /// <summary>
    /// 获取游戏对应bundle包下的字体文件
    /// </summary>
    /// <param name="FontName"></param>
    /// <param name="BundleName"></param>
    /// <returns></returns>
    public Font GetFont(string FontName, string BundleName)
    {
        // Same pattern: FontCache is filled only by LoadFontCallback, so repeated calls load from
        // the bundle again each time.
        if (FontCache.ContainsKey(FontName))
        {
            return FontCache[FontName];
        }

        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        if (info == null)
        {
            return null;
        }
        AssetBundle bundle = info.Bundle;
        if (bundle == null)
        {
            return null;
        }
        Font target = bundle.LoadAsset<Font>(FontName);

        return target;
    }

    public Font GetFont(string FontName, int GameResIndex = 0)
    {
        if (FontCache.ContainsKey(FontName))
        {
            return FontCache[FontName];
        }
        string BundleName = AssetBundleStr.GetGameResourceBundle(NameId, GameResIndex);
        return GetFont(FontName, BundleName);
    }

    /// <summary>
    /// 获取游戏对应bundle包下的txt文件
    /// </summary>
    /// <param name="TextName"></param>
    /// <param name="BundleName"></param>
    /// <returns></returns>
    public TextAsset GetText(string TextName, string BundleName)
    {
        // Checks TextCache, then the loaded bundle, and returns the bundle asset without storing
        // it.
        if (TextCache.ContainsKey(TextName))
        {
            return TextCache[TextName];
        }

        AssetInfo info = AssetManager.Instance.GetAssetFromCache(BundleName);
        if (info == null)
        {
            return null;
        }
        AssetBundle bundle = info.Bundle;
        if (bundle == null)
        {
            return null;
        }
        TextAsset target = bundle.LoadAsset<TextAsset>(TextName);

        return target;
    }

    /// <summary>
    /// 场景资源导入
    /// </summary>
    /// <param name="AssetBundleName"></param>
    /// <param name="SpriteName"></param>
    /// <param name="callback"></param>
    private void LoadSpriteRequest(string AssetBundleName, string SpriteName, CallBackArg<UnityEngine.Object> callback = null)
    {
        // Builds an AssetRequest for the named sprite and type. LoadSpriteCallback becomes the
        // request's own callback, and the caller's callback is attached as an extra one. Nothing
        // is requested if the sprite is already cached.
        if (!CheckSpriteExits(SpriteName))
        {
            AssetInfo info = new AssetInfo(AssetBundleName);
            AssetRequest req = new AssetRequest(info, LoadSpriteCallback);
            req.assetName = SpriteName;
            req.type = typeof(Sprite);
            if (callback != null)
            {
                req.AddOtherCallback(callback);
            }
            AssetManager.Instance.Request(req, true);
        }
    }
    /// <summary>
    /// 游戏资源导入
    /// </summary>
    /// <param name="AssetBundleName"></param>
    /// <param name="ObjectName"></param>
    /// <param name="callback"></param>
    private void LoadObjectRequest(string AssetBundleName, string ObjectName, CallBackArg<UnityEngine.Object> callback = null)
    {
        // Same request shape for prefabs, with LoadObjectCallback filling GameObjectCache.
        if (!CheckObjectExits(ObjectName))
        {
            AssetInfo info = new AssetInfo(AssetBundleName);
            AssetRequest req = new AssetRequest(info, LoadObjectCallback);
            req.assetName = ObjectName;
            req.type = typeof(GameObject);
            if (callback != null)
            {
                req.AddOtherCallback(callback);
            }
            AssetManager.Instance.Request(req, true);
        }
    }

    private void LoadAudioRequest(string AssetBundleName, string AudioName, CallBackArg<UnityEngine.Object> callback = null)
    {
        // Same request shape for audio clips, with LoadAudioCallBack filling AudioCache.
        if (!CheckAudioExits(AudioName))
        {
            AssetInfo info = new AssetInfo(AssetBundleName);
            AssetRequest req = new AssetRequest(info, LoadAudioCallBack);
            req.assetName = AudioName;
            req.type = typeof(AudioClip);
            if (callback != null)
            {
                req.AddOtherCallback(callback);
            }
            AssetManager.Instance.Request(req, true);
        }
    }


    private void LoadMaterialRequest(string AssetBundleName, string MaterialName, CallBackArg<UnityEngine.Object> callback = null)
    {
        // Same request shape for materials, with LoadMaterialCallback filling MaterialCache.
        if (!CheckMaterialExits(MaterialName))
        {
            AssetInfo info = new AssetInfo(AssetBundleName);
            AssetRequest req = new AssetRequest(info, LoadMaterialCallback);
            req.assetName = MaterialName;
            req.type = typeof(Material);
            if (callback != null)
            {
                req.AddOtherCallback(callback);
            }
            AssetManager.Instance.Request(req, true);
        }
    }
    private void LoadFontRequest(string AssetBundleName, string FontName, CallBackArg<UnityEngine.Object> callback = null)
    {
        // Same request shape for fonts, with LoadFontCallback filling FontCache.
        if (!CheckFontExits(FontName))
        {
            AssetInfo info = new AssetInfo(AssetBundleName);
            AssetRequest req = new AssetRequest(info, LoadFontCallback);
            req.assetName = FontName;
            req.type = typeof(Font);
            if (callback != null)
            {
                req.AddOtherCallback(callback);
            }
            AssetManager.Instance.Request(req, true);
        }
    }


    /// <summary>
    /// Cache checks compare the bare asset name, so a hit here says nothing about which bundle the
    /// asset came from.
    /// </summary>
    public bool CheckSpriteExits(string spriteName)
    {
        return SpriteCache.ContainsKey(spriteName);
    }

    public bool CheckObjectExits(string ObjectName)
    {
        return GameObjectCache.ContainsKey(ObjectName);
    }


    public bool CheckAudioExits(string AudioName)
    {
        return AudioCache.ContainsKey(AudioName);
    }

    private bool CheckMaterialExits(string MaterialName)
    {
        return MaterialCache.ContainsKey(MaterialName);
    }

    private bool CheckFontExits(string FontName)
    {
        return FontCache.ContainsKey(FontName);
    }

    #region //请求回调
    void LoadSpriteCallback(AssetRequest request)
    {
        string req_name = request.assetName;
        // Two requests for the same name can both complete. Returning early keeps Dictionary.Add
        // from throwing on the second one.
        if (CheckSpriteExits(req_name))
        {
            return;
        }
        Sprite sp = request.target as Sprite;
        // A target that is null or of another type is logged with the request's ErrorTip, and
        // nothing is cached.
        if (sp == null)
        {
            string _info = string.Format("加载:{0} 失败，提示信息：{1}", req_name, request.ErrorTip);
            HNLogger.ErrorInfo(_info, "HallResourceManager", "LoadSpriteCallback");
            return;
        }
        SpriteCache.Add(req_name, sp);

    }
    void LoadObjectCallback(AssetRequest request)
    {
        string req_name = request.assetName;
        // Same duplicate guard as for sprites, applied to prefabs.
        if (CheckObjectExits(req_name))
        {
            return;
        }
        GameObject go = request.target as GameObject;
        if (go == null)
        {
            string _info = string.Format("加载:{0} 失败，提示信息：{1}", req_name, request.ErrorTip);
            HNLogger.ErrorInfo(_info, "HallResourceManager", "LoadSpriteCallback");
            return;
        }
        GameObjectCache.Add(req_name, go);
    }

    void LoadAudioCallBack(AssetRequest request)
    {
        string req_name = request.assetName;
        // Same duplicate guard and null check for audio clips.
        if (CheckAudioExits(req_name))
        {
            return;
        }
        AudioClip go = request.target as AudioClip;
        if (go == null)
        {
            string _info = string.Format("加载:{0} 失败，提示信息：{1}", req_name, request.ErrorTip);
            HNLogger.ErrorInfo(_info, "HallResourceManager", "LoadAudioCallBack");
            return;
        }
        AudioCache.Add(req_name, go);
    }


    void LoadMaterialCallback(AssetRequest request)
    {
        string req_name = request.assetName;
        // Same duplicate guard and null check for materials.
        if (CheckMaterialExits(req_name))
        {
            return;
        }
        Material go = request.target as Material;
        if (go == null)
        {
            string _info = string.Format("加载:{0} 失败，提示信息：{1}", req_name, request.ErrorTip);
            HNLogger.ErrorInfo(_info, "HallResourceManager", "LoadMaterialCallback");
            return;
        }
        MaterialCache.Add(req_name, go);
    }


    void LoadFontCallback(AssetRequest request)
    {
        string req_name = request.assetName;
        // Same duplicate guard and null check for fonts.
        if (CheckFontExits(req_name))
        {
            return;
        }
        Font go = request.target as Font;
        if (go == null)
        {
            string _info = string.Format("加载:{0} 失败，提示信息：{1}", req_name, request.ErrorTip);
            HNLogger.ErrorInfo(_info, "HallResourceManager", "LoadMaterialCallback");
            return;
        }
        FontCache.Add(req_name, go);
    }



    #endregion
    #endregion
    #region 释放资源
    public void DestroyHallAudio()
    {
        // Only drops the dictionary references. The clips themselves are not destroyed and stay in
        // memory until their bundles are unloaded or Resources.UnloadUnusedAssets finds them
        // unreferenced.
        AudioCache.Clear();
    }
    public void DestroyHallSprite()
    {
        SpriteCache.Clear();
    }
    public void DestroyHallObject()
    {
        // Clears references only, unlike CleanUpAllGameObjectCache, which also destroys the
        // prefabs.
        GameObjectCache.Clear();
    }

    public void UnLoadAllResource(List<string> reserved = null)
    {
        // The dictionaries are cleared before the bundles are unloaded and unused assets are
        // collected, so the cache no longer references those assets. Material, font and text
        // entries, custom objects and icons are left as they are.
        DestroyHallAudio();
        DestroyHallObject();
        DestroyHallSprite();
        // The reserved list is passed through unchanged to AssetManager.UnLoadAllAssetBundle.
        AssetManager.Instance.UnLoadAllAssetBundle(reserved);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void UnLoadGameResource(int nameId)
    {
        // Unloads every bundle AssetBundleStr lists for the given id. This id can differ from the
        // stored NameId.
        List<string> bundles = AssetBundleStr.GetGameResourceBundles(nameId);
        for (int i = 0; i < bundles.Count; i++)
        {
            string assetbundleName = bundles[i];
            AssetManager.Instance.UnloadAssetBundle(assetbundleName);
        }
        // Only the prefab dictionary is cleared here; sprites, audio, materials and fonts cached
        // from this game stay in their dictionaries.
        GameObjectCache.Clear();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    //游戏结束清理掉缓存
    public void UnLoadGameResource()
    {
        // Same steps as UnLoadAllResource with no reserved list passed on.
        DestroyHallAudio();
        DestroyHallObject();
        DestroyHallSprite();
        AssetManager.Instance.UnLoadAllAssetBundle(null);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
#endregion
}
