namespace GarmeNia
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// This is a different enum from BelveNia.GameState. It is int-based and lists client stages,
    /// not table states.
    /// </summary>
    public enum GameState
    {
        InLogin,
        InHall,
        InRoom,
        InGame
    }

    public enum NewHallEvents
    {
        /// <summary>
        /// 0x2710 is 10000.
        /// </summary>
        ancillaryPanelCEvent = 0x2710
    }

}

namespace CellInteraction
{
    public enum UICollider
    {
        None,
        Normal,
        WithBg,
        Fuzzy
    }

    public enum UIMode
    {
        DoNothing,
        HideOther,
        NeedBack,
        NoNeedBack
    }

    public enum UIType
    {
        Normal,
        Fixed,
        PopUp,
        None
    }
}
