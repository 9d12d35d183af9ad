/*
 * A singleton created on first access. Its one action opens the shared game settings popup by
 * passing null to CellInteraction.PopGameSetting.ShowOptions.
 */
namespace FourBeef
{
    /// <summary>
    /// 音乐设置面板: 用游戏通用的设置页 (CellInteraction.PopGameSetting)
    /// </summary>
    public class UISoundSetting
    {
        private static UISoundSetting instance;

        public static UISoundSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UISoundSetting();
                }
                return instance;
            }
        }

        public void ShowSoundSettingPanel()
        {
            CellInteraction.PopGameSetting.ShowOptions(null);
        }
    }
}
