using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Pet page: the pet shown in the shop, its slots and the avatar list.
/// </summary>
public class HudPetShop : MonoBehaviour
{
    public static HudPetShop Instance;

    public enum Tag
    {
        NONE,
    }

    public AvatarPanel _avatarPanel;

    [HideInInspector]
    public int _currentIndex;
    [HideInInspector]
    public int _slotChoose;

    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public static Sprite SetSpriteAvatar(int petId, SpriteAtlas atlas)
    {
        return atlas.GetSprite("pet_" + petId);
    }

    public void InitIn()
    {
    }

    public int GetIndexPetByShop(int index)
    {
        return index;
    }

    public void ReLoadPet(int indexPet, int slot)
    {
        _slotChoose = slot;
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
    }
}
