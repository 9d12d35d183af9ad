// Stand-in for the Unity engine: GraphicRaycaster. Nothing is drawn, so a ray hits no graphic.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None = 0,
            TwoD = 1,
            ThreeD = 2,
            All = 3,
        }

        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; } = BlockingObjects.None;

        public override Camera eventCamera
        {
            get
            {
                Canvas canvas;
                if (!TryGetComponent(out canvas) || canvas.renderMode == RenderMode.ScreenSpaceOverlay)
                    return null;
                // A Screen Space Camera canvas without a worldCamera gets Camera.main here, while
                // Unity gives null.
                return canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }
}
