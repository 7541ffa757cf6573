// Stand-in for Unity's UnityEngine.Collider (engine runtime replacement, not the real engine; no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
}
