// Stand-in for Unity's UnityEngine.U2D.SpriteAtlas (engine runtime replacement, not the real engine): hands out a blank sprite per name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (!_sprites.TryGetValue(name, out sprite))
            {
                sprite = new Sprite();
                sprite.name = name;
                _sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
