/*
 * Defines the enums and the loader contract for the asset system: asset categories, auto-download
 * priority tiers, load error codes and update tip codes. IAssetLoading is what a loader implements
 * to receive an AssetRequest and a callback typed on IAssetLoading, so the callback gets the
 * loader itself back.
 */
using System;
using Common;
using Tools;
using AssetsManager;

namespace AssetsManager
{
    public enum AssetType
    {
        Config,
        AudioClip,                                                  //声音资源
        Others,
        /// <summary>
        /// The explicit values 3 to 11 match the implicit numbering after Others (2), so no two
        /// members share a value and Unknown becomes 12.
        /// </summary>
        GameIconBasis = 3,                  //终端素材
        RoomBasis = 4,                          //房间素材（房间图标、房间图标下课选中的图）
        TableBasis = 5,                        //桌面素材（桌面图标、桌面图标下课选中的图）
        GameIconItem = 6,                    //游戏大厅中GameItem的图标资源
        RoomItem = 7,                            //房间信息、grid布局、RoomItem下的字体图标、mask
        TableItem = 8,                          //桌面的所有资源
        LoadingIcon = 9,                      //下载进度条
        GameItem = 10,                            //gameItem下其他的资源（在大厅gameItem中设置过的除外）
        HallAsset = 11,                           //HallAsset文件下gameItem中的资源
        Unknown,
    }

    public enum AutoDownPriority
    {
        Highest, //最高
        HeadSelect, //头像选中用的

        SelectedGameIcon, //已下载的选中游戏图标
        SelectedRoomIcon, //已下载的选中房间图标
        SelectedDeskIcon, //已下载的选中桌面图标
        SelectedLoadingIcon, //已下载的选中加载图标
        /// <summary>
        /// The explicit 6 and 11 match the implicit count, which keeps the selected tiers at 2 to
        /// 6, the unselected tiers at 7 to 11 and Lowest at 12.
        /// </summary>
        SelectGameResource = 6, //已下载的选中资源  除图片

        UnSelectGameIcon, //已下载的未选中游戏图标
        UnSelectRoomIcon, //已下载的未选中房间图标
        UnSelectDeskIcon, //已下载的未选中桌面图标
        UnSelectedLoadingIcon, //已下载的未选中加载图标
        UnSelectGameResource = 11, //已下载的未选中资源
        Lowest //最底
    }

    public enum AssetLoadingError
    {
        NONE=0,
        IOError,
        CreatError
    }

    public interface IAssetLoading : IDestroy
    {
        string LoadPath { get; set; }
        bool isLoadingAssetBundleManifest { get; set; }
        AssetRequest request { get; set; }
        AssetLoadingError Error { get; set; }
        bool HaveError { get; set; }

        void Init(AssetRequest request, CallBackArg<IAssetLoading> callback);

        void StartLoad();
    }

    public enum TipCode
    {
        NormalUpdateApp,
        ErrorSeverConfigUpdate
    }
}
