// Stand-in for the Unity engine: BaseInputModule. Input comes through Engine.Click and Engine.Type.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Process is empty here, while in Unity it is abstract and every input module supplies it.
    /// </summary>
    public abstract class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem
        {
            get { return GetComponent<EventSystem>(); }
        }

        public virtual void Process() { }

        public virtual bool IsModuleSupported() { return true; }

        public virtual bool ShouldActivateModule() { return enabled && gameObject.activeInHierarchy; }

        public virtual void ActivateModule() { }

        public virtual void DeactivateModule() { }

        public virtual void UpdateModule() { }

        public virtual bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
