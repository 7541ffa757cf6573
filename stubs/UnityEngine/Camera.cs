// Stand-in for Unity's UnityEngine.Camera (engine runtime replacement, not the real engine; nothing is rendered).
namespace UnityEngine
{
    /// Camera settings and plain projection math; Camera.main is the first enabled, active camera.
    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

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
    }
}
