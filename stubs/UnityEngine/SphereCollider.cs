// Stand-in for Unity's UnityEngine.SphereCollider (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 _center;
        [SerializeField] private float _radius = 0.5f;

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2f * _radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(_center), new Vector3(d, d, d));
            }
        }
    }
}
