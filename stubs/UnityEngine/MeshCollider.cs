// Stand-in for Unity's UnityEngine.MeshCollider (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
