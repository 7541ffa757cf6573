using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// List of pet avatars on the pet page: one item a pet, made from the first one, with its lock,
/// the cursor on the shown pet and the mark on the chosen one.
/// </summary>
public class AvatarPanel : MonoBehaviour
{
    public AvatarInterface[] _listAvatar;
    public SpriteAtlas _atlas;

    public void ReloadListAVavatar()
    {
        var pets = SaveGame._this.dataSaveDetail._listPet;
        int count = _listAvatar.Length;
        System.Array.Resize(ref _listAvatar, pets.Count);
        for (int i = 0; i < pets.Count; i++)
        {
            if (i >= count)
            {
                _listAvatar[i] = Instantiate(_listAvatar[0], transform);
            }
            AvatarInterface avatar = _listAvatar[i];
            avatar._index = i;
            avatar._img.sprite = HudPetShop.SetSpriteAvatar(i, _atlas);
            avatar._lock.gameObject.SetActive(pets[i]._state == SaveGame.PetState.LOCKED);
            avatar.readyImg.gameObject.SetActive(pets[i]._state == SaveGame.PetState.chossing);
            avatar.cursor.gameObject.SetActive(i == HudPetShop.Instance._currentIndex);
        }
    }
}
