// Stand-in for Unity's UnityEngine.Sprite (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            return sprite;
        }
    }
}
