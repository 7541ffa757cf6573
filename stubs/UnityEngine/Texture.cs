// Stand-in for Unity's UnityEngine.Texture (engine runtime replacement, not the real engine): size only, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
