// Stand-in for Unity's UnityEngine.UI.CanvasScaler (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] private float _matchWidthOrHeight;
        [SerializeField] private Vector2 _referenceResolution = new Vector2(800f, 600f);

        public float matchWidthOrHeight
        {
            get { return _matchWidthOrHeight; }
            set { _matchWidthOrHeight = value; }
        }

        public Vector2 referenceResolution
        {
            get { return _referenceResolution; }
            set { _referenceResolution = value; }
        }
    }
}
