/*
 * Base for command scripts: Awake calls BindEvents once, and OnDisable calls RemoveEvents, then
 * tears down the shared GameData instance when one exists.
 */
using UnityEngine;

namespace RALNEVO
{
    public class CommandBehaviour : MonoBehaviour
    {
        private void Awake()
        {
            BindEvents();
        }

        private void OnDisable()
        {
            RemoveEvents();
            if (GameData.IsAlive)
                GameData.Instance.DestroySelf();
        }

        protected virtual void RemoveEvents()
        {

        }
        protected virtual void BindEvents()
        {

        }
    }

}
