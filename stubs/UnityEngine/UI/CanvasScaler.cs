// Stand-in for Unity's UnityEngine.UI.CanvasScaler (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] private float _matchWidthOrHeight;

        public float matchWidthOrHeight
        {
            get { return _matchWidthOrHeight; }
            set { _matchWidthOrHeight = value; }
        }
    }
}
