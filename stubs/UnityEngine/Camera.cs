// Stand-in for Unity's UnityEngine.Camera (engine runtime replacement, not the real engine; nothing is rendered).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// Camera settings and plain projection math; Camera.main is the first enabled, active camera.
    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float depth { get; set; }

        public static Camera main
        {
            get
            {
                foreach (Object o in Runtime.FindAll(typeof(Camera), false))
                    if (((Camera)o).enabled) return (Camera)o;
                return null;
            }
        }

        float PixelsPerUnit(float depthZ)
        {
            float half = Screen.height * 0.5f;
            return orthographic ? half / orthographicSize : half / (Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depthZ);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float k = p.z == 0f && !orthographic ? 0f : PixelsPerUnit(p.z);
            return new Vector3(Screen.width * 0.5f + p.x * k, Screen.height * 0.5f + p.y * k, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = position.z == 0f && !orthographic ? 1f : PixelsPerUnit(position.z);
            Vector3 p = new Vector3((position.x - Screen.width * 0.5f) / k, (position.y - Screen.height * 0.5f) / k, position.z);
            return transform.TransformPoint(p);
        }
    }
}
