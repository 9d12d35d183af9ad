// Stand-in for the Unity engine: Camera. It holds its settings and renders nothing; the conversions
// between screen, viewport and world points are worked out from its transform, projection and the
// stand-in screen (or its target texture).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A perspective ViewportPointToRay or ScreenPointToRay starts its ray at the camera's
    /// position, whereas Unity starts it on the near clip plane. The direction through the viewport
    /// point is the same, so only the origin differs, and with it any point taken from the ray by
    /// distance.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        // The enabled cameras of active objects, lowest depth first.
        public static Camera[] allCameras
        {
            get
            {
                var cameras = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled)
                        cameras.Add(c);
                cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
                return cameras.ToArray();
            }
        }

        public int pixelWidth { get { return (targetTexture != null ? targetTexture.width : Screen.width); } }
        public int pixelHeight { get { return (targetTexture != null ? targetTexture.height : Screen.height); } }

        public float aspect
        {
            get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
        }

        public void Render() { }

        // Half the height of the view at a distance in front of the camera.
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfWidth, (position.y * 2f - 1f) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            float halfWidth = halfHeight * aspect;
            if (halfHeight == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
                return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
