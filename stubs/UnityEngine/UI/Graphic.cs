// Stand-in for Unity's UnityEngine.UI.Graphic (engine runtime replacement, not the real engine; nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _raycastTarget = true;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        public virtual void SetNativeSize()
        {
        }
    }
}
