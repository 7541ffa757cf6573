// Stand-in for Unity's UnityEngine.SphereCollider (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] private float _radius = 0.5f;

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
    }
}
