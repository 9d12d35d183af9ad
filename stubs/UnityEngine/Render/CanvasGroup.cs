// Stand-in for the Unity engine: CanvasGroup, holding the alpha and input settings of a UI branch.
// Selectables below a non-interactable group take no input.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
