/*
 * Base for view scripts: Awake runs BindObjects before BindEvents, so handlers can use the bound
 * objects, and RemoveEvents runs on destroy.
 */
using UnityEngine;

namespace RALNEVO
{
    public class ViewBehaviour : RichBehaver
    {
        private void Awake()
        {
            BindObjects();
            BindEvents();
        }

        private void OnDestroy()
        {
            RemoveEvents();
        }

        protected virtual void RemoveEvents()
        {

        }
        protected virtual void BindEvents()
        {

        }
        protected virtual void BindObjects()
        {

        }

    }
}
