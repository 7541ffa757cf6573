// Stand-in for Unity's UnityEngine.RectTransform (engine runtime replacement, not the real engine; no layout).
namespace UnityEngine
{
    /// A UI transform; anchoredPosition is kept as the local x/y position (anchors taken as centred).
    public class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }

        public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }

        public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }

        public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }

        public Rect rect
        {
            get { return new Rect(-_sizeDelta.x * _pivot.x, -_sizeDelta.y * _pivot.y, _sizeDelta.x, _sizeDelta.y); }
        }

        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            RectTransform r = s as RectTransform;
            if (r == null) return;
            _sizeDelta = r._sizeDelta;
            _anchorMin = r._anchorMin;
            _anchorMax = r._anchorMax;
            _pivot = r._pivot;
        }
    }
}
