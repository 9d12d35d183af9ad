// Stand-in for the Unity engine: CanvasScaler, holding how a canvas scales with the screen.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds its settings only and never rescales the canvas, which Unity's CanvasScaler does on
    /// each update.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    [DisallowMultipleComponent]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
        public float referencePixelsPerUnit { get; set; } = 100;
        public float scaleFactor { get; set; } = 1;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; } = ScreenMatchMode.MatchWidthOrHeight;

        private float m_MatchWidthOrHeight = 0;

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
