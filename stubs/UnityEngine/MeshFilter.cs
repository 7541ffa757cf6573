// Stand-in for Unity's UnityEngine.MeshFilter (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField] private Mesh _sharedMesh;

        public Mesh sharedMesh
        {
            get { return _sharedMesh; }
            set { _sharedMesh = value; }
        }
    }
}
