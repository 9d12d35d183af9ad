// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                // Only a MonoBehaviour is refreshed here; other Behaviours just keep the flag,
                // unlike Unity, where disabling a Camera stops its rendering.
                if (mb != null) Engine.RefreshBehaviour(mb);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && !destroyed && owner != null && owner.activeInHierarchy; }
        }

        internal void SetEnabledSilently(bool value) { isEnabled = value; }
    }
}
