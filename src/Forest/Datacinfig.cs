using Tools;

namespace Forest
{
    /// <summary>
    /// 此处保存一些系统中需要用到的变量 以及数学计算
    /// </summary>
    public class Datacinfig : HNSingleton<Datacinfig>
    {
        /// <summary>
        /// 图标数量
        /// </summary>
        public const int ItemCount = 24;
        /// <summary>
        /// nunItem数量
        /// </summary>
        public const int NunItemCount = 11;
        /// <summary>
        /// 颜色环半径 9
        /// </summary>
        public const float ColorPanelRadius = 9f;
        /// <summary>
        ///动画环半径 18
        /// </summary>
        public const float AnimalPanelRadius = 18f;
        /// <summary>
        /// 大轮滚动圈数
        /// </summary>
        public const int rotationcircle = 5;
        /// <summary>
        ///奖品桌高度
        /// </summary>
        public const float PrizeDeskHeight = 3f;

        /// <summary>
        /// ItemCount above sets the size of LastAnimalOrder and CurruntAnimalOrder in ReceiveData,
        /// and it limits the copies in SetBaseAnimalOrder and SetColorOrder.
        /// </summary>
        public bool InitFinished;
        public byte bgamestate;
        public int CurruntResultIndex = 0;
        public bool IsReadyNextGame = false;

        /// <summary>
        /// 是否兑换中
        /// </summary>
        public bool IsExchangeingChips;
        /// <summary>
        /// 下注动画
        /// 40，30，0，15，-90，0
        /// </summary>
        public static float[] MoveDown = new float[] { 40, 30, 0, 15, -90, 0 };
        /// <summary>
        /// 普通动画
        /// 100，150，5，60，-90，0
        /// </summary>
        public static float[] ZoomOut = new float[] { 100, 150, 5, 60, -90, 0 };
        public bool LocalTest;
        public static float[] Center = new float[] { -20f, 20f, -4 };
        /// <summary>
        /// 销毁数据
        /// </summary>
        public void DestroySelf()
        {
            // Only the round flags are reset. InitFinished, bgamestate and CurruntResultIndex keep
            // their values.
            IsReadyNextGame = false;
            IsExchangeingChips = false;
            IsExchangeingChips = false;
        }
    }
}
