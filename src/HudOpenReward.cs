/*
 * Builds and grants the reward when the pop-up opens. A rewarded video can then grant coins or
 * stars a second time, and Collect hands a new character over to HudController's teleport. Init
 * must run first, because it sets _type and _reward, which the double button, the ad callbacks and
 * Collect all read.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward pop-up. Each TypeOpenChest gives the coins, stars or character of its row in Data/OpenReward; the
/// in-game chest gives the chest sheet's row for the chests opened today, the special event the week's character
/// or pet (the remote event's when it came from the remote config). The reward is granted on opening; a
/// watched video doubles coins or stars; Collect closes, and a new character is chosen and teleported in.
/// </summary>
public class HudOpenReward : MonoBehaviour
{
    public HudController.TypeOpenChest _type;
    public Text _strReward;
    public Button _btDouble;

    /// <summary>
    /// The reward row in use; for the special event, Init overwrites its reward and value.
    /// </summary>
    GameDesign.FileSkyDance_ChestInGame.Sheetspawn_list.PropertyDetail _reward;

    public void Init(HudController.TypeOpenChest type)
    {
        _type = type;
        var d = SaveGame._this.dataSaveDetail;
        if (type == HudController.TypeOpenChest._Chest_In_Game)
        {
            var sheet = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetspawn_list;
            // Rows past the end repeat the last one: with 5 rows and 7 chests opened today, row 4
            // is used, and the counter then counts this chest.
            _reward = sheet._propertyDetail[Mathf.Min(d._chestCollectInDay, sheet.totalData - 1)];
            d._chestCollectInDay++;
        }
        else
        {
            // The file is parsed on every call and looked up by the enum name, so a type with no
            // entry in the file throws KeyNotFoundException.
            _reward = JsonConvert.DeserializeObject<Dictionary<string, GameDesign.FileSkyDance_ChestInGame.Sheetspawn_list.PropertyDetail>>(
                Resources.Load<TextAsset>("Data/OpenReward").text)[type.ToString()];
        }
        if (type == HudController.TypeOpenChest._Special_Event)
        {
            var line = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[d._specialEvent._week];
            int charId = d._specialEvent._eventFromRemote ? d._specialEventRemoteConfig._charId : line.character_id;
            int petId = d._specialEvent._eventFromRemote ? d._specialEventRemoteConfig._petId : line.pet_id;
            // A character id of -1 means the week gives a pet instead.
            _reward.reward = charId != -1 ? "character" : "pet";
            _reward.value = charId != -1 ? charId : petId;
        }

        if (type == HudController.TypeOpenChest._Character_LikeFB)
        {
            // Records the like state and closes the like panel if it is open.
            d._stateLikeFB = 2;
            if (HudController.Instance._hudLikeFB != null)
            {
                HudController.Instance._hudLikeFB.OutHud();
            }
        }

        if (_reward.reward == "character")
        {
            SaveGame._this.SetUnlockCharacter(_reward.value, 0, false);
            _strReward.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_reward.value].name;
        }
        else if (_reward.reward == "pet")
        {
            SaveGame._this.SetPetChoosing(_reward.value);
            MainCharacter._this.InitPet();
            _strReward.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[_reward.value].name;
        }
        else
        {
            // Coins and stars are granted here at opening, not on Collect.
            AddReward();
        }
        _btDouble.gameObject.SetActive(_reward.reward == "coin" || _reward.reward == "star");
        d.ActionPlay++;
    }

    void AddReward()
    {
        // Any reward other than star is paid in coins; the label reads the value then the reward,
        // e.g. "50 coin".
        if (_reward.reward == "star")
        {
            SaveGame._this.dataSaveDetail._star += _reward.value;
        }
        else
        {
            SaveGame._this.dataSaveDetail.currentCoin += _reward.value;
        }
        _strReward.text = _reward.value + " " + _reward.reward;
        MainTopHud.Instance.UpdateCoin();
    }

    public void OnButtonDouble()
    {
        HudController.Instance.ShowVideoAds(_type == HudController.TypeOpenChest._Chest_In_Game
            ? HudController.TypeAds.ChestInGame : HudController.TypeAds.Double);
    }

    public void CompleteViewAds()
    {
        // Hidden first so a reward can be doubled only once; AddReward pays the same value again,
        // so 50 coins become 100 in total.
        _btDouble.gameObject.SetActive(false);
        AddReward();
        SaveGame._this.dataSaveDetail.ActionPlay++;
    }

    /// <summary>
    /// There is nothing to undo, and the double button stays visible for another try.
    /// </summary>
    public void CancelViewAds()
    {
    }

    public void OnButtonCollect()
    {
        // Cleared before Destroy, which takes effect after this frame, so the code below still
        // runs.
        HudController.Instance._hudOpenReward = null;
        Destroy(gameObject);
        var d = SaveGame._this.dataSaveDetail;
        if (_type == HudController.TypeOpenChest._Free_Gift && !d.isShowAskNotify && !d.enabledNotify)
        {
            HudController.Instance.ShowAppear(HudController.TypeAppear.Dialog_Ask_Notify);
        }
        if (_reward.reward == "character")
        {
            SaveGame._this.SetCharacterChoosing(_reward.value, 0);
            SaveGame._this.dataSaveDetail.ActionPlay++;
            // HudMainMenu also reads this id and teleports only when it is 0 or more.
            HudController.Instance._charTelePort = _reward.value;
            HudController.Instance.StartCoroutine(HudController.Instance.WaiteEffectTelePort());
        }
    }
}
