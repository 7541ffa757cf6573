// Stand-in for Unity's UnityEngine.Texture2D (engine runtime replacement, not the real engine): size only, no pixels.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
