/*
 * Contract for a bar entry that pairs selected and deselected display objects with the bar that
 * owns it.
 */
using UnityEngine;

namespace HallInterface
{
    public interface IGameObjectBarItem
    {
        GameObject selectedShow { set; get; }
        GameObject deselectShow { set; get; }

        IGameObjectBar Bar { set; get; }

        void SelectItem(IGameObjectBarItem item);
    }
}
