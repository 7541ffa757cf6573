using SRF;
using System;
using System.ComponentModel;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections.Generic;
public class SROptions {

    /// <summary>
    /// Marks a double or float property with a NumberRange, which gives the options UI a range to use when displaying an editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max) {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// Set the increment value for number properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute {
        public readonly double Increment;

        public IncrementAttribute(double increment) {
            Increment = increment;
        }
    }

    /// <summary>
    /// Marks a property or method with a value, that is used to order the options.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute {
        public readonly int SortPriority;

        public SortAttribute(int priority) {
            SortPriority = priority;
        }
    }

    /// <summary>
    /// Marks a property or method with a custom name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute {
        public readonly string Name;

        public DisplayNameAttribute(string name) {
            Name = name;
        }
    }

    /// <summary>
    /// There is one shared instance, and Current always returns it.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    /// <summary>
    /// An ID of -1 matches no index, so UnlockRelic changes nothing until RelicID is set.
    /// </summary>
    private int _relicId = -1;

    /// <summary>
    /// Gets the instance used by the property binding system.
    /// </summary>
    public static SROptions Current {
        get { return _current; }
    }

    /// <summary>
    /// Event raised by the options class when a property has changed in code
    /// and the UI needs to be updated.
    /// </summary>
    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Used internally to notify the UI of a code change that required syncing.
    /// </summary>
    /// <param name="propertyName">Property that changed.</param>
    public void OnPropertyChanged(string propertyName) {
        // The null check covers the case with no subscribers, where invoking the event would
        // throw.
        if (PropertyChanged != null) {
            PropertyChanged(this, propertyName);
        }
    }
    [DisplayName("Unlock special event")]
    [Sort(1)]
    public void UnLockSpecialEvent() {
        // The play count is overwritten with the unlock count, not added to.
        SaveGame._this.dataSaveDetail._countPlay = SaveGame.SpecialEvent.PLAY_TO_UNLOCK;
    }

    [DisplayName("Reset special event")]
    [Sort(2)]
    public void ResetSpecialEvent() {
        // The whole event object is replaced, so any fields not set below return to their
        // defaults.
        SaveGame._this.dataSaveDetail._specialEvent = new SaveGame.SpecialEvent();
        SaveGame._this.dataSaveDetail._specialEvent._numPlay = 0;
        // The chained assignment sets both _stateFree and _state to canPlay.
        SaveGame._this.dataSaveDetail._specialEvent._state = SaveGame._this.dataSaveDetail._specialEvent._stateFree = SaveGame.SpecialEvent.Status.canPlay;
    }
    [DisplayName("AddChestRun")]
    [Sort(2)]
    public void AddChestRun() {
        ItemConfig chestItem = new ItemConfig();
        chestItem._typeItem = ItemConfig.TypeItem._Chest;
        // A new chest item with only its type set is granted once per call.
        TrophyManager._this.OnTakeTrophy(chestItem, 1);
    }

    [DisplayName("Unlock all Relic")]
    [Category("Relic")]
    [Sort(1)]
    public void UnlockAllRelic() {
        List<SaveGame.Relic> relics = SaveGame._this.dataSaveDetail._listRelic;
        for (int index = 0; index < relics.Count; index++) {
            relics[index]._state = SaveGame.Relic.StateRelic.Relic_Active;
        }
    }
    [DisplayName("Lock all Relic")]
    [Category("Relic")]
    [Sort(2)]
    public void LockAllRelic() {
        List<SaveGame.Relic> relics = SaveGame._this.dataSaveDetail._listRelic;
        for (int index = 0; index < relics.Count; index++) {
            relics[index]._state = SaveGame.Relic.StateRelic.Relic_Lock;
        }
    }
    [Category("Relic")]
    [Sort(3)]
    public int RelicID {
        // RelicID is a zero-based index into _listRelic. A negative or out-of-range value matches
        // nothing, and nothing throws.
        get { return _relicId; }
        set { _relicId = value; }
    }
    [DisplayName("UnlockRelic")]
    [Category("Relic")]
    [Sort(3)]
    public void UnlockRelic() {
        List<SaveGame.Relic> relics = SaveGame._this.dataSaveDetail._listRelic;
        for (int index = 0; index < relics.Count; index++) {
            if (index == _relicId) {
                // The selected relic becomes Relic_Complete, while UnlockAllRelic uses
                // Relic_Active.
                relics[index]._state = SaveGame.Relic.StateRelic.Relic_Complete;
            }
        }
    }

    [DisplayName("Unlock Ice Man")]
    [Category("Character")]
    [Sort(3)]
    public void UnlockIceMan() {
        List<SaveGame.CharacterShop> characters = SaveGame._this.dataSaveDetail.listCharacterShop;
        for (int index = 0; index < characters.Count; index++) {
            // Only index 37 is touched. If the list is shorter, nothing changes.
            if (index == 37) {
                // The design sheet is read at the same index, so both lists must be in the same
                // order.
                var _pro = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index];
                characters[index].state = SaveGame.CharacterState.bough;
                characters[index].currentShard = _pro.shard;
            }
        }
    }
    [DisplayName("Get UserData")]
    [Category("Firebase")]
    [Sort(3)]
    public void GetUserData() {
        string _ID = "USER_ID_PLACEHOLDER";
        Firebase_Data.Instance.GetMyInfo(_ID);
    }
    [DisplayName("Skip Tutorial")]
    [Category("Firebase")]
    [Sort(1)]
    public void Skiptutorial() {
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
    }
    [DisplayName("Add Coin")]
    [Category("Cheat Value")]
    [Sort(1)]
    public void AddCoin() {
        SaveGame._this.dataSaveDetail.currentCoin = SaveGame._this.dataSaveDetail.currentCoin + 10000;
        // The HUD is refreshed after the change. Without it, the displayed coin total stays at the
        // old value.
        MainTopHud.Instance.SynNewValue();
    }
    [DisplayName("Add Star")]
    [Category("Cheat Value")]
    [Sort(1)]
    public void AddStar() {
        SaveGame._this.dataSaveDetail._star = SaveGame._this.dataSaveDetail._star + 1000;
        MainTopHud.Instance.SynNewValue();
    }
    [DisplayName("Test Admob")]
    [Category("test AdMob")]
    [Sort(1)]
    public void StartTestAds() {
    }
    
}
