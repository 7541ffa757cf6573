// Stand-in for Unity's UnityEngine.Collider (engine runtime replacement, not the real engine; no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal Bounds WorldBounds(Vector3 localCenter, Vector3 localSize)
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(localCenter),
                new Vector3(Mathf.Abs(localSize.x * s.x), Mathf.Abs(localSize.y * s.y), Mathf.Abs(localSize.z * s.z)));
        }
    }
}
