// Stand-in for Unity's UnityEngine.Material (engine runtime replacement, not the real engine): no shader properties.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
