// Stand-in for Unity's UnityEngine.CanvasGroup (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float _alpha = 1f;
        [SerializeField] private bool _interactable = true;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }
}
