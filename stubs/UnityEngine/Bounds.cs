// Stand-in for Unity's UnityEngine.Bounds (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    /// An axis-aligned box.
    public struct Bounds
    {
        private Vector3 _center;
        private Vector3 _extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            _center = center;
            _extents = size * 0.5f;
        }

        public Vector3 center { get { return _center; } set { _center = value; } }
        public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
        public Vector3 min { get { return _center - _extents; } }
        public Vector3 max { get { return _center + _extents; } }

        /// <summary>
        /// Private in this stub; Unity's Bounds makes SetMinMax public.
        /// </summary>
        void SetMinMax(Vector3 min, Vector3 max)
        {
            _extents = (max - min) * 0.5f;
            _center = min + _extents;
        }

        public void Encapsulate(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            SetMinMax(new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z)),
                new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z)));
        }

        public void Encapsulate(Bounds bounds)
        {
            Encapsulate(bounds.min);
            Encapsulate(bounds.max);
        }

        public override string ToString() { return "Center: " + _center + ", Extents: " + _extents; }
    }
}
