// Stand-in for Unity's UnityEngine.UI.LayoutElement (engine runtime replacement, not the real engine; no layout pass).
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        [SerializeField] private float _preferredWidth = -1f;
        [SerializeField] private float _preferredHeight = -1f;

        public float preferredWidth
        {
            get { return _preferredWidth; }
            set { _preferredWidth = value; }
        }

        public float preferredHeight
        {
            get { return _preferredHeight; }
            set { _preferredHeight = value; }
        }
    }
}
