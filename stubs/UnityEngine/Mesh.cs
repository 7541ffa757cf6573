// Stand-in for Unity's UnityEngine.Mesh (engine runtime replacement, not the real engine): only its local bounds.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
