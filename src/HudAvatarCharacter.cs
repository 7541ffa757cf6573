using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Character avatar picture, looked up in an avatar atlas by character and skin.
/// </summary>
public class HudAvatarCharacter : MonoBehaviour
{
    public static Sprite SetSpriteAvatar(int charId, int skin, SpriteAtlas atlas)
    {
        return atlas.GetSprite("char_" + charId + "_" + skin);
    }
}
