// Stand-in for Unity's UnityEngine.UI.Selectable (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }
}
