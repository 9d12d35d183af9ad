// Stand-in for the Unity engine: RaycastResult, one object a pointer ray hits.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }

        public bool isValid { get { return module != null && gameObject != null; } }

        public void Clear()
        {
            gameObject = null;
            module = null;
            distance = 0;
            index = 0;
            depth = 0;
            sortingLayer = 0;
            sortingOrder = 0;
            worldNormal = Vector3.up;
            worldPosition = Vector3.zero;
            screenPosition = Vector2.zero;
        }

        /// <summary>
        /// Only name, module and distance, even for an invalid result; Unity prints more fields and
        /// nothing when invalid.
        /// </summary>
        public override string ToString()
        {
            return "Name: " + gameObject + "\nmodule: " + module + "\ndistance: " + distance;
        }
    }
}
