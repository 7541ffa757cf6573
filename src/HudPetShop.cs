using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Pet page: the pet shown in the shop, picked from the avatar list, bought for stars, and its
/// three skill slots.
/// </summary>
public class HudPetShop : MonoBehaviour
{
    public static HudPetShop Instance;

    public enum Tag
    {
        Pet,
        Skill,
        NONE,
    }

    public AvatarPanel _avatarPanel;
    public GameObject[] _listPage;
    public Text _txtName;
    public Text _txtPrice;
    public Text _txtSkill;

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

    /// <summary>Shows the chosen pet (the first one when none is chosen).</summary>
    public void InitIn()
    {
        ReLoadPet(Mathf.Max(0, SaveGame._this.GetIndexPetChoosing()), 0);
        SwitchTag(Tag.Pet, false);
        _avatarPanel.ReloadListAVavatar();
    }

    public int GetIndexPetByShop(int index)
    {
        return index;
    }

    public void ReLoadPet(int indexPet, int slot)
    {
        _currentIndex = indexPet;
        _slotChoose = slot;
        bool locked = SaveGame._this.dataSaveDetail._listPet[indexPet]._state == SaveGame.PetState.LOCKED;
        _txtName.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[indexPet].name;
        _txtPrice.text = locked ? GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[indexPet].star.ToString() : string.Empty;
        HudCharacter3dModel._this.InitPetModel(indexPet);
    }

    public void OnButtonAvatar(int index)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        ReLoadPet(GetIndexPetByShop(index), 0);
        _avatarPanel.ReloadListAVavatar();
    }

    /// <summary>An owned pet becomes the dancer's pet; a locked one opens the purchase (or the star offer).</summary>
    public void OnButtonChoose()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        int price = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[_currentIndex].star;
        if (SaveGame._this.dataSaveDetail._listPet[_currentIndex]._state != SaveGame.PetState.LOCKED)
        {
            SaveGame._this.SetPetChoosing(_currentIndex);
            MainCharacter._this.InitPet();
            _avatarPanel.ReloadListAVavatar();
        }
        else
        {
            DialogInterface.OpenStarPurchase(price, Dialog.TypeDialog.Buy_Pet, _txtName.text, "Buy this pet for " + price + " stars?");
        }
    }

    /// <summary>
    /// Shows the skill of slot 0-2 of the shown pet: its level, or that it is locked; a locked slot of
    /// an owned pet offers to unlock it.
    /// </summary>
    public void OnButtonSlot(int slot)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        _slotChoose = slot;
        var pet = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[_currentIndex];
        int[] levels = { pet.skill_1_lvl, pet.skill_2_lvl, pet.skill_3_lvl };
        SaveGame.Pets saved = SaveGame._this.dataSaveDetail._listPet[_currentIndex];
        _txtSkill.text = saved._slot[slot] ? "Level " + levels[slot] : "Locked";
        SwitchTag(Tag.Skill, true);
        if (!saved._slot[slot] && saved._state != SaveGame.PetState.LOCKED)
        {
            HudController.Instance.InitDialog(Dialog.TypeDialog.Buy_Pet, _txtName.text, "Unlock this skill?");
        }
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    /// <summary>Back from a skill slot leads to the pet; back from the pet leaves the pet tab.</summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        _prevTag = tag == Tag.Pet ? Tag.NONE : Tag.Pet;
        Pine.Util.StaticFunction.ShowOnly(_listPage, (int)tag);
    }
}
