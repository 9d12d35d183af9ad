using System.Collections.Generic;
using UnityEngine;
using AssetsManager;

/// <summary>
/// 资源包名称
/// Bundle names. The hall bundles are named "hall/...". A game's bundles sit under
/// "games/&lt;NameId&gt;/": gameicon, room, desk, loadingicon and res0, res1... The config bundle is the
/// manifest bundle, named after the platform folder.
/// </summary>
public class AssetBundleStr
{
    public static readonly string Config = BaseLoader.GetPlatformFolderForAssetBundles(Application.platform);

    const string GamePrefix = "games/";

    public static string GetGameIconBundle(int nameId)
    {
        return GamePrefix + nameId + "/gameicon";
    }

    public static string GetRoomBundle(int nameId)
    {
        return GamePrefix + nameId + "/room";
    }

    public static string GetDeskBundle(int nameId)
    {
        return GamePrefix + nameId + "/desk";
    }

    public static string GetGameLoadingIconBundle(int nameId)
    {
        return GamePrefix + nameId + "/loadingicon";
    }

    public static string GetGameResourceBundle(int nameId, int index)
    {
        return GamePrefix + nameId + "/res" + index;
    }

    /// <summary>
    /// The game's resource bundles as the local AppVersion lists them; a game it does not list
    /// has the one bundle res0.
    /// </summary>
    public static List<string> GetGameResourceBundles(int nameId)
    {
        List<string> bundles = null;
        VersionManager local = AssetManager.Instance.LocalVersion;
        if (local != null)
        {
            bundles = local.GetAllGameBundleNames(nameId);
        }
        if (bundles == null || bundles.Count == 0)
        {
            bundles = new List<string>();
            bundles.Add(GetGameResourceBundle(nameId, 0));
        }
        return bundles;
    }

    /// <summary>
    /// The NameId of a game bundle, -1 for any other bundle.
    /// </summary>
    public static int GetNameID(string bundleName)
    {
        if (string.IsNullOrEmpty(bundleName) || !bundleName.StartsWith(GamePrefix))
        {
            return -1;
        }
        string rest = bundleName.Substring(GamePrefix.Length);
        int slash = rest.IndexOf('/');
        int nameId;
        if (slash <= 0 || !int.TryParse(rest.Substring(0, slash), out nameId))
        {
            return -1;
        }
        return nameId;
    }

    public static AssetType GetAssetType(string bundleName)
    {
        if (string.IsNullOrEmpty(bundleName))
        {
            return AssetType.Unknown;
        }
        if (bundleName == Config)
        {
            return AssetType.Config;
        }
        switch (bundleName)
        {
            case "hall/audioclip":
                return AssetType.AudioClip;
            case "hall/others":
                return AssetType.Others;
            case "hall/gameiconbase":
                return AssetType.GameIconBasis;
            case "hall/roombase":
                return AssetType.RoomBasis;
        }
        if (bundleName.StartsWith("hall/"))
        {
            return AssetType.HallAsset;
        }
        if (GetNameID(bundleName) == -1)
        {
            return AssetType.Unknown;
        }
        if (bundleName.EndsWith("/gameicon"))
        {
            return AssetType.GameIconItem;
        }
        if (bundleName.EndsWith("/room"))
        {
            return AssetType.RoomItem;
        }
        if (bundleName.EndsWith("/desk"))
        {
            return AssetType.TableItem;
        }
        if (bundleName.EndsWith("/loadingicon"))
        {
            return AssetType.LoadingIcon;
        }
        return AssetType.GameItem;
    }
}
