using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dancer page: the character shown in the shop (swiped through the character sheet), its skins
/// and their star price. Skin 0 is won with shards, skins 1-3 are bought for stars.
/// </summary>
public class HudDancer : MonoBehaviour
{
    public static HudDancer Instance;

    public enum Tag
    {
        Character,
        Skin,
        NONE,
    }

    public GameObject[] _listPage;
    public Text _txtName;
    public Text _txtPrice;
    public int[] _listPriceSkin = { 0, 10, 20, 30 };

    [HideInInspector]
    public bool canSwipe;
    [HideInInspector]
    public int _skinChoose;
    [HideInInspector]
    public int _price;

    private int _indexChar;
    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
        canSwipe = true;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>Shows the chosen character with its chosen skin.</summary>
    public void InitIn()
    {
        List<SaveGame.CharacterShop> list = SaveGame._this.dataSaveDetail.listCharacterShop;
        int index = list.FindIndex(c => c.state == SaveGame.CharacterState.chossing);
        ReLoadCharacter(index, list[index]._skinChoosing);
        SwitchTag(Tag.Character, false);
        canSwipe = true;
    }

    public int GetIndexCharByShop()
    {
        return _indexChar;
    }

    public void ReLoadCharacter(int indexChar, int skin)
    {
        _indexChar = indexChar;
        _skinChoose = skin;
        _price = _listPriceSkin[skin];
        SaveGame.CharacterShop character = SaveGame._this.dataSaveDetail.listCharacterShop[indexChar];
        _txtName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[indexChar].name;
        if (IsOwned(indexChar, skin))
        {
            _txtPrice.text = string.Empty;
        }
        else if (skin == 0)
        {
            _txtPrice.text = character.currentShard + "/" + GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[indexChar].shard;
        }
        else
        {
            _txtPrice.text = _price.ToString();
        }
        HudCharacter3dModel._this.InitModel(indexChar, skin);
    }

    /// <summary>A bought skin, or skin 0 of a character that is no longer locked.</summary>
    bool IsOwned(int indexChar, int skin)
    {
        SaveGame.CharacterShop character = SaveGame._this.dataSaveDetail.listCharacterShop[indexChar];
        return character._listSkin[skin] || (skin == 0 && character.state != SaveGame.CharacterState.LOCATED);
    }

    /// <summary>A swipe shows the next (1) or previous (-1) character with its chosen skin.</summary>
    public void OnSwipe(int direction)
    {
        if (!canSwipe)
        {
            return;
        }
        List<SaveGame.CharacterShop> list = SaveGame._this.dataSaveDetail.listCharacterShop;
        int count = GameDesign.Instance._FileSkyDance_Character._SheetCharacter.totalData;
        int index = (_indexChar + direction + count) % count;
        ReLoadCharacter(index, list[index]._skinChoosing);
    }

    public void OnButtonSkins()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Skin, true);
    }

    public void OnButtonSkin(int skin)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        ReLoadCharacter(_indexChar, skin);
    }

    /// <summary>
    /// An owned skin is chosen and the shop closes; a missing skin 0 opens the shard dialog, another
    /// skin the star purchase (or the star offer when the stars are short).
    /// </summary>
    public void OnButtonChoose()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        string name = _txtName.text;
        if (IsOwned(_indexChar, _skinChoose))
        {
            SaveGame._this.SetCharacterChoosing(_indexChar, _skinChoose);
            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
            return;
        }
        // The dialog keeps the shown character; closing it turns swiping back on.
        canSwipe = false;
        if (_skinChoose == 0)
        {
            HudController.Instance.InitDialog(Dialog.TypeDialog.ShardCharacter, name, string.Empty, null, _indexChar);
        }
        else
        {
            DialogInterface.OpenStarPurchase(_price, Dialog.TypeDialog.Buy_Character, name, "Buy this skin for " + _price + " stars?");
        }
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    /// <summary>Back from the skins leads to the character; back from the character closes the shop.</summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        _prevTag = tag == Tag.Character ? Tag.NONE : Tag.Character;
        Pine.Util.StaticFunction.ShowOnly(_listPage, (int)tag);
    }
}
