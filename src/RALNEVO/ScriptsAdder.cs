/*
 * Attaches the game's mediators and command scripts when this object wakes. Each type is looked
 * for on a child named by its path, or on this object when the path is null, and is added only
 * when that lookup finds nothing. Several mediators share the WindowPage child, and
 * DeskUserMediator's empty path puts it on this object itself.
 */
using UnityEngine;

namespace RALNEVO
{
    public class ScriptsAdder : MonoBehaviour
    {
        /// <summary>
        /// These are child names under this transform, and each must match the scene hierarchy: a
        /// missing child makes FindChild return null, and the GetComponent call after it throws.
        /// </summary>
        private string cardPath = "Poker";
        private string chipPath = "Chips";
        private string deskPath = "Desk";
        private string deskUserPath = string.Empty;
        private string funButtonsPath = "Buttom";
        private string historyPagePath = "WindowPage";
        private string niuPath = "NiuNiu";
        private string settingPath = "WindowPage";
        private string settlePath = "WindowPage";
        private string timerPath = "WindowPage";
        private string userListPagePath = "WindowPage";
        private string zhuangPath = "Top";
        private void Awake()
        {
            AddScript<CardMediator>(cardPath);
            AddScript<ChipMediator>(chipPath);
            AddScript<DeskMediator>(deskPath);
            AddScript<DeskUserMediator>(deskUserPath);
            AddScript<FunButtonsMediator>(funButtonsPath);
            AddScript<HistoryMediator>(historyPagePath);
            AddScript<NiuMediator>(niuPath);
            AddScript<SettingMediator>(settingPath);
            AddScript<SettleMediator>(settlePath);
            AddScript<TimerMediator>(timerPath);
            AddScript<UserListPageMediator>(userListPagePath);
            AddScript<ZhuangMediator>(zhuangPath);
            AddScript<MessageCenter>(null);
            AddScript<FunButtonsCommand>(null);
        }

        void AddScript<T>(string path=null) where T : MonoBehaviour
        {
            T temp;
            if (path == null)
            {
                temp = transform.GetComponent<T>();
            }
            else
            {
                temp = transform.FindChild(path).GetComponent<T>();
            }

            // An empty path adds the component to this GameObject, while a non-empty path adds it
            // to the named child.
            if (temp == null && path == string.Empty)
            {
                gameObject.AddComponent<T>();
            }
            else if (temp == null)
            {
                transform.FindChild(path).gameObject.AddComponent<T>();
            }
        }
    }
}
