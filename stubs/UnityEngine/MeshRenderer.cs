// Stand-in for Unity's UnityEngine.MeshRenderer (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        // World bounds of the MeshFilter's mesh on the same object (a point at the position without one).
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter == null || filter.sharedMesh == null)
                    return base.bounds;
                Bounds local = filter.sharedMesh.bounds;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(local.center),
                    new Vector3(Mathf.Abs(local.size.x * s.x), Mathf.Abs(local.size.y * s.y), Mathf.Abs(local.size.z * s.z)));
            }
        }
    }
}
