// Stand-in for Unity's UnityEngine.RectTransform (engine runtime replacement, not the real engine; no layout).
namespace UnityEngine
{
    /// A UI transform; anchoredPosition is kept as the local x/y position (anchors taken as centred).
    public class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }

        public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }

        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            RectTransform r = s as RectTransform;
            if (r == null) return;
            _sizeDelta = r._sizeDelta;
        }
    }
}
