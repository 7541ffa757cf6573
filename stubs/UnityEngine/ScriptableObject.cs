// Stand-in for Unity's UnityEngine.ScriptableObject (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    /// A data asset outside the scene.
    public class ScriptableObject : Object
    {
    }
}
