// Stand-in for Unity's UnityEngine.MeshCollider (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        [SerializeField] private Mesh _sharedMesh;

        public Mesh sharedMesh
        {
            get { return _sharedMesh; }
            set { _sharedMesh = value; }
        }

        public override Bounds bounds
        {
            get { return _sharedMesh == null ? base.bounds : WorldBounds(_sharedMesh.bounds.center, _sharedMesh.bounds.size); }
        }
    }
}
