/*
 * Holds the player's whole progress in one DataSaveDetail, shared through the static _this, and
 * writes it as indented JSON to savegame.json in the persistent data path. DataLoad must run
 * first: it reads or creates the data, pads its lists and turns on saving. After that, the save is
 * written on pause, on quit, on explicit calls, and whenever LateUpdate sees ActionPlay change.
 * The nested classes hold the timed features; each time they are asked, they compare stored
 * DateTime values with the device clock and update their own state. Several of them reach the
 * shared data through SaveGame._this, so the component must be awake.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// The player's save: one DataSaveDetail kept as JSON in the persistent data path.
/// </summary>
public class SaveGame : MonoBehaviour
{
    public static SaveGame _this;
    public const string FILE_NAME = "savegame.json";

    public DataSaveDetail dataSaveDetail = new DataSaveDetail();

    /// <summary>
    /// _loaded gates every write; _savedAction is the ActionPlay value last written, which
    /// LateUpdate compares against.
    /// </summary>
    bool _loaded;
    int _savedAction;
    /// <summary>
    /// Replace makes lists read from the file take the place of the defaults the constructor
    /// builds, instead of being appended to them; otherwise _questProgress would load as its three
    /// default zeros followed by the three saved values. StringEnumConverter stores enums by name,
    /// such as "chossing", not by number.
    /// </summary>
    static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
    {
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        Converters = { new StringEnumConverter() }
    };

    void Awake()
    {
        _this = this;
    }

    /// <summary>Every purchase or unlock counts an action (ActionPlay); the save is written after each one.</summary>
    void LateUpdate()
    {
        // Only inequality is tested, so any change of ActionPlay, even several changes in one
        // frame, leads to a single write in that frame's LateUpdate.
        if (_loaded && dataSaveDetail.ActionPlay != _savedAction)
        {
            _savedAction = dataSaveDetail.ActionPlay;
            DataSave();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Only the move into pause writes; resuming does nothing.
        if (pause)
        {
            DataSave();
        }
    }

    void OnApplicationQuit()
    {
        DataSave();
    }

    public static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    public void DataLoad()
    {
        // Clearing first means that a missing file and a file whose JSON is null both end in the
        // fresh save below.
        dataSaveDetail = null;
        string path = GetPath();
        if (File.Exists(path))
        {
            dataSaveDetail = JsonConvert.DeserializeObject<DataSaveDetail>(File.ReadAllText(path), _jsonSettings);
        }
        if (dataSaveDetail == null)
        {
            dataSaveDetail = new DataSaveDetail();
        }
        // Pads lists from a save with fewer characters, pets, worlds or relics than the game now
        // indexes; nothing is trimmed.
        dataSaveDetail.Fill();
        _loaded = true;
        // Written here, so LateUpdate need not write it again for the loaded ActionPlay.
        _savedAction = dataSaveDetail.ActionPlay;
        // Writing at once stores the padded lists, or creates the file for a new player.
        DataSave();
    }

    /// <summary>Writes the save; does nothing before DataLoad, so an early quit cannot overwrite it.</summary>
    public void DataSave()
    {
        if (!_loaded)
        {
            return;
        }
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonConvert.SerializeObject(dataSaveDetail, Formatting.Indented, _jsonSettings));
    }

    #region World
    public TextureManager.WorldMap GetWorldPlay(int index)
    {
        // The int is cast straight to the enum, so the stored _currentWorld is the WorldMap's
        // underlying value.
        return (TextureManager.WorldMap)index;
    }

    public TextureManager.WorldMap GetCurrentWorldPlay()
    {
        return GetWorldPlay(dataSaveDetail._currentWorld);
    }
    #endregion

    #region Character and pet
    public void SetUnlockCharacter(int index, int skin, bool save)
    {
        // Marks one skin as owned. A LOCATED character becomes bought, while a bought or chosen
        // one keeps its state; with save false, the write waits for the next DataSave.
        CharacterShop character = dataSaveDetail.listCharacterShop[index];
        character._listSkin[skin] = true;
        if (character.state == CharacterState.LOCATED)
        {
            character.state = CharacterState.bough;
        }
        if (save)
        {
            DataSave();
        }
    }

    public void SetCharacterChoosing(int index, int skin)
    {
        // Any chosen character is demoted to bought first, so at most one is chosen afterwards;
        // this method does not write the save itself.
        foreach (CharacterShop character in dataSaveDetail.listCharacterShop)
        {
            if (character.state == CharacterState.chossing)
            {
                character.state = CharacterState.bough;
            }
        }
        dataSaveDetail.listCharacterShop[index].state = CharacterState.chossing;
        dataSaveDetail.listCharacterShop[index]._skinChoosing = skin;
    }

    public void SetPetChoosing(int indexPet)
    {
        // Pets follow the same rule: at most one is chosen after the call, and nothing is written
        // here.
        foreach (Pets pet in dataSaveDetail._listPet)
        {
            if (pet._state == PetState.chossing)
            {
                pet._state = PetState.bough;
            }
        }
        dataSaveDetail._listPet[indexPet]._state = PetState.chossing;
    }

    /// <summary>-1 when no pet is chosen.</summary>
    public int GetIndexPetChoosing()
    {
        return dataSaveDetail._listPet.FindIndex(pet => pet._state == PetState.chossing);
    }

    /// <summary>Coins given for the trophies a save from before coins existed still holds.</summary>
    public int GetCoinConvertTroply()
    {
        // Each trophy is worth ten coins, so 7 trophies give 70.
        return dataSaveDetail._numTrophy * 10;
    }
    #endregion

    #region Quest and multi score
    /// <summary>Whether every quest of the current group (three rows of the challenge sheet) is done.</summary>
    public bool CompleteGroupQuest()
    {
        GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
        // The row for quest i is currentQuestGroup * 3 + i, so group 2 checks rows 6, 7 and 8. Any
        // progress below its row's target means the group is not done.
        for (int i = 0; i < dataSaveDetail._questProgress.Count; i++)
        {
            if (dataSaveDetail._questProgress[i] < sheet._propertyDetail[dataSaveDetail.currentQuestGroup * 3 + i].target)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>Moves on to the next group, its quests not started; the last group stays done.</summary>
    public void ComplateAllQuest()
    {
        // The last group is totalData / 3 - 1. With 30 rows, groups run from 0 to 9, and group 9
        // never advances and keeps its progress.
        if (dataSaveDetail.currentQuestGroup < GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1)
        {
            dataSaveDetail.currentQuestGroup++;
            dataSaveDetail._questProgress = new List<int> { 0, 0, 0 };
        }
    }

    /// <summary>The score is multiplied by the group's level, one more once the group is done.</summary>
    public void ConfigCurrentMultiScore()
    {
        // Group 2 gives a multiplier of 3, or 4 once all three of its quests are done; group 0
        // gives 1 or 2.
        dataSaveDetail._multiScore = dataSaveDetail.currentQuestGroup + (CompleteGroupQuest() ? 2 : 1);
    }

    public int GetNextMultiScore()
    {
        return dataSaveDetail._multiScore + 1;
    }
    #endregion

    #region Enums
    public enum StateTutorial { StartTutorial, Complete }
    public enum SynResult { NotSupport, ServerIsNew }
    public enum CharacterState { LOCATED, bough, chossing }
    public enum PetState { LOCKED, bough, chossing }
    #endregion

    #region Data
    [Serializable]
    public class DataSaveDetail
    {
        /// <summary>
        /// These are the lengths Fill pads the lists to; power-ups are padded to 4, the number of
        /// PowerUp.enumPowerUp values.
        /// </summary>
        public const int CHARACTER_COUNT = 38, PET_COUNT = 10, WORLD_COUNT = 2, RELIC_COUNT = 6;

        public int currentCoin, _star;
        public StateTutorial StateTutorial;
        public int ActionPlay, _countPlay, countPlayGame, _countRun, currentQuestGroup;
        public int _numTimeShift, _numActiveCoin, _numDoubleScore, _numHeadStart;
        public int _autoHeadStart, _autoDoubleScore;
        public bool isDoubleCoin, _isCollector, _isDoubleStar, isPremium, isPayingUser;
        public bool isMusicOn = true, isSoundOn = true, _isShadow = true;
        public int currentQualitySetting = 2;
        public bool enabledNotify, isShowAskNotify, _notifyPromo, _notifyDancer;
        public bool _showBeginning = true, _isNewUnlockMode, passHintJump;
        public bool _isLoginFB, _signInGoogle;
        public string _Auth_ID = "", _FB_ID = "";
        public int _numTrophy;
        public int RatingState, _stateConvertTrophy, _dataCloudStatus, _stateLikeFB, _stateTopboxAds;
        public bool isNewUserApr2017 = true, _beginShowAds;
        public float _timeShowAds;
        public int _numAdsShowInDay, _chestCollectInDay, _numRunCollectChest;
        public bool spawnedFistChestInDay;
        /// <summary>
        /// maxRoadChestPerDay starts at -1, and DayLogin's new-day reset leaves it and
        /// _numRunCollectChest untouched.
        /// </summary>
        public int currentRoadChestCollected, maxRoadChestPerDay = -1;
        public int _currentWorld;
        public int _highScore, _multiScore = 1;
        /// <summary>
        /// There is one progress count per quest of the current group, matched by position to rows
        /// of the challenge sheet.
        /// </summary>
        public List<int> _questProgress = new List<int> { 0, 0, 0 };

        public SpecialEvent _specialEvent = new SpecialEvent();
        /// <summary>
        /// This stays null unless SpecialEvent.IsEnable last opened the event with a remote config.
        /// </summary>
        public SpecialEventRemoteConfig _specialEventRemoteConfig;
        public RetensionFlow _retentionFlow = new RetensionFlow();
        public DailyFlow _dailyFlow = new DailyFlow();
        public StarRule _starRule = new StarRule();
        public WeeklyEvent _weeklyEvent = new WeeklyEvent();
        public DailyReward _dailyReward = new DailyReward();
        public FreeGift _freeGift = new FreeGift();
        public DailyBonus dailyBonus = new DailyBonus();
        public DailyQuest dailyQuest = new DailyQuest();
        public DayLogin _dayLogin = new DayLogin();

        public List<CharacterShop> listCharacterShop;
        public List<Pets> _listPet;
        public List<PowerUp> _listPowerUp;
        public List<World> _listWorld;
        public List<Relic> _listRelic;
        public List<int> _listShardSpawn = new List<int>();

        /// <summary>A new player: character 0 (skin 0) owned and chosen, world 0 open.</summary>
        public DataSaveDetail()
        {
            // Json.NET also uses this constructor when loading, so these defaults exist first, and
            // with Replace the file's lists then take their place.
            Fill();
            listCharacterShop[0].state = CharacterState.chossing;
            listCharacterShop[0]._listSkin[0] = true;
            _listWorld[0]._unlock = true;
        }

        /// <summary>Pads every list to the length the game indexes.</summary>
        public void Fill()
        {
            // A new CharacterShop starts as LOCATED, the first enum value, and its null skin list
            // becomes four false entries; a save with 30 characters gains 8 such locked ones.
            listCharacterShop = SaveGame.Fill(listCharacterShop, CHARACTER_COUNT);
            _listPet = SaveGame.Fill(_listPet, PET_COUNT);
            _listPowerUp = SaveGame.Fill(_listPowerUp, 4);
            _listWorld = SaveGame.Fill(_listWorld, WORLD_COUNT);
            _listRelic = SaveGame.Fill(_listRelic, RELIC_COUNT);
            if (_listShardSpawn == null)
            {
                _listShardSpawn = new List<int>();
            }
            foreach (CharacterShop character in listCharacterShop)
            {
                character._listSkin = SaveGame.Fill(character._listSkin, CharacterShop.SKIN_COUNT);
            }
            foreach (Pets pet in _listPet)
            {
                pet._slot = SaveGame.Fill(pet._slot, Pets.SLOT_COUNT);
            }
        }
    }

    /// <summary>
    /// Returns the same list when it is already long enough, or a new one when it is null; the
    /// new() constraint lets each missing entry be built with its defaults.
    /// </summary>
    static List<T> Fill<T>(List<T> list, int count) where T : new()
    {
        if (list == null)
        {
            list = new List<T>();
        }
        while (list.Count < count)
        {
            list.Add(new T());
        }
        return list;
    }

    [Serializable]
    public class CharacterShop
    {
        public const int SKIN_COUNT = 4;
        public CharacterState state;
        public int currentShard;
        public List<bool> _listSkin;
        public int _skinChoosing;
    }

    [Serializable]
    public class Pets
    {
        public const int SLOT_COUNT = 3;
        public PetState _state;
        public List<bool> _slot;
    }

    [Serializable]
    public class PowerUp
    {
        public enum enumPowerUp { Coin_Magnet, Star_Magnet, Timeshift, Head_Start }
        public int _level;
    }

    [Serializable]
    public class World
    {
        public bool _unlock;
    }

    [Serializable]
    public class Relic
    {
        public enum StateRelic { Relic_Lock, Relic_Active, Relic_Complete }
        public StateRelic _state;
    }

    /// <summary>Counts the days the game was opened, once per calendar day; a new day clears the per-day counters.</summary>
    [Serializable]
    public class DayLogin
    {
        /// <summary>
        /// _lastDay starts as DateTime.MinValue, so the first call always counts day 1.
        /// </summary>
        public DateTime _lastDay;
        public int _numDay;

        public void SetDayLogin()
        {
            // Dates are compared without the time of day, so a second opening on the same day
            // changes nothing, while any later date counts just one day, even after several days
            // away.
            if (_lastDay.Date == DateTime.Now.Date)
            {
                return;
            }
            _lastDay = DateTime.Now.Date;
            _numDay++;
            // The per-day counters are reset in the shared save through SaveGame._this, not
            // through an owner reference.
            DataSaveDetail d = SaveGame._this.dataSaveDetail;
            d._numAdsShowInDay = 0;
            d._chestCollectInDay = 0;
            d.currentRoadChestCollected = 0;
            d.spawnedFistChestInDay = false;
        }
    }

    /// <summary>
    /// The weekly treasure hunt. It opens after PLAY_TO_UNLOCK plays, runs from Tuesday to the end of
    /// Sunday (_timeEnd) and is closed on Monday (_timeEnd is then the reopening). The first play is
    /// free, then one free play every FREE_HOURS (_timeResetDay); on Sunday every play is free.
    /// </summary>
    [Serializable]
    public class SpecialEvent
    {
        public const int PLAY_TO_UNLOCK = 10, FREE_HOURS = 4;
        public enum Status { WAIT, canPlay, START, ACTIVE, FREEE, CLOSE }
        public Status _state, _stateFree;
        public int _numPlay, _week;
        public DateTime _timeEnd, _timeResetDay;
        public bool _eventFromRemote;

        /// <summary>Brings the event up to date with the clock; true once it is unlocked.</summary>
        public bool IsEnable()
        {
            // Plays are counted by the save's _countPlay, and ten or more unlock the event.
            if (_state == Status.WAIT && SaveGame._this.dataSaveDetail._countPlay >= PLAY_TO_UNLOCK)
            {
                _state = Status.canPlay;
            }
            if ((_state == Status.ACTIVE || _state == Status.FREEE) && DateTime.Now >= _timeEnd)
            {
                _state = Status.CLOSE;
                // An end at Monday 00:00 moves _timeEnd to Tuesday 00:00, the reopening. The week
                // index advances modulo the number of rows in the event sheet: with 4 rows, week 3
                // wraps to 0.
                _timeEnd = _timeEnd.AddDays(1);
                _week = (_week + 1) % GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line.totalData;
            }
            if (_state == Status.canPlay || (_state == Status.CLOSE && DateTime.Now >= _timeEnd))
            {
                // This is the number of days until the next Monday, and 0 on Monday. Tuesday gives
                // (1 - 2 + 7) % 7 = 6, so the event ends six days later at Monday 00:00; Sunday
                // gives 1, ending that night.
                int toMonday = ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7;
                // If the event opens on a Monday, it stays closed until Tuesday 00:00.
                if (toMonday == 0)
                {
                    _state = Status.CLOSE;
                    _timeEnd = DateTime.Today.AddDays(1);
                }
                else
                {
                    _state = _stateFree = Status.ACTIVE;
                    _numPlay = 0;
                    _timeEnd = DateTime.Today.AddDays(toMonday);
                    // The remote value is read again each time the event opens. When it counts as
                    // remote, its JSON is parsed into the save; otherwise the save's remote config
                    // is set to null.
                    string remote = RemoteSettings.GetString(RemoteConfigConstant.SPECIAL_EVENT);
                    _eventFromRemote = remote != "";
                    SaveGame._this.dataSaveDetail._specialEventRemoteConfig = _eventFromRemote ? JsonConvert.DeserializeObject<SpecialEventRemoteConfig>(remote) : null;
                }
            }
            // Any state but WAIT counts as unlocked, CLOSE included.
            return _state != Status.WAIT;
        }

        public bool IsInRemoteSpecialEvent()
        {
            return _eventFromRemote && SaveGame._this.dataSaveDetail._specialEventRemoteConfig != null;
        }

        /// <summary>On Sunday, the event's last day, every play is free.</summary>
        public bool CheckFreeOnSunday()
        {
            // Reads the device's local day. On Sunday it also sets the free state, so calling it
            // changes state rather than only checking.
            if (DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
            {
                return false;
            }
            _stateFree = Status.FREEE;
            return true;
        }

        /// <summary>Grants one free play.</summary>
        public void SetPlayFree()
        {
            // Sets the free state to ACTIVE and clears the play count.
            _stateFree = Status.ACTIVE;
            _numPlay = 0;
        }

        public void SetNextPlayFree()
        {
            _stateFree = Status.CLOSE;
            // The next free play comes due FREE_HOURS later; for example, 10:00 gives 14:00.
            _timeResetDay = DateTime.Now.AddHours(FREE_HOURS);
        }
    }

    [Serializable]
    public class SpecialEventRemoteConfig
    {
        public string _eventName = "";
        public int _charId = -1, _petId = -1;
    }

    [Serializable]
    public class RetensionFlow
    {
        public enum Status { CLOSE, ACTIVE, BOUGHT }
        public Status _state;
        public PromotionConfig.Promotion _typePromo = PromotionConfig.Promotion.None;
        public DateTime _timeEnd;

        public bool IsEnable()
        {
            // Once _timeEnd passes, the state stays ACTIVE, but this returns false.
            return _state == Status.ACTIVE && DateTime.Now < _timeEnd;
        }

        public void Close()
        {
            _state = Status.CLOSE;
        }

        /// <summary>Offers, for two days, the first of the collector pack and remove-ads not yet owned, else the best seller.</summary>
        public void SetRetensionFlow()
        {
            DataSaveDetail d = SaveGame._this.dataSaveDetail;
            // The checks run in order: no collector pack gives Collector_Pack; otherwise, no
            // premium gives Remove_Ads; otherwise, Best_Seller.
            _typePromo = !d._isCollector ? PromotionConfig.Promotion.Collector_Pack
                : !d.isPremium ? PromotionConfig.Promotion.Remove_Ads : PromotionConfig.Promotion.Best_Seller;
            _state = Status.ACTIVE;
            _timeEnd = DateTime.Now.AddHours(48);
            // Passes the chosen pack and the same end time to GameManagerConrol.AddTimePromo.
            GameManagerConrol.Instance.AddTimePromo(_typePromo, _timeEnd);
        }
    }

    [Serializable]
    public class DailyFlow
    {
        /// <summary>
        /// None here means that no daily pack is on offer.
        /// </summary>
        public PromotionConfig.Promotion _typePromo = PromotionConfig.Promotion.None;
        public DateTime _timeEnd;

        public bool IsEnable()
        {
            return _typePromo != PromotionConfig.Promotion.None && DateTime.Now < _timeEnd;
        }

        public void Close()
        {
            _typePromo = PromotionConfig.Promotion.None;
        }

        /// <summary>Offers for one day the pack of the day among the packs not yet owned.</summary>
        public void SetDailyFlow()
        {
            DataSaveDetail d = SaveGame._this.dataSaveDetail;
            List<PromotionConfig.Promotion> packs = new List<PromotionConfig.Promotion>
                { PromotionConfig.Promotion.Best_Seller, PromotionConfig.Promotion.Head_Start, PromotionConfig.Promotion.Score_Doubler };
            // A collector pack owner gets neither extra pack. The choice rotates by day of year:
            // with all five packs, day 100 gives 100 % 5 = 0, Best_Seller; with three packs, 100 %
            // 3 = 1, Head_Start.
            if (!d.isDoubleCoin && !d._isCollector)
            {
                packs.Add(PromotionConfig.Promotion.Coin_Tripler);
            }
            if (!d._isDoubleStar && !d._isCollector)
            {
                packs.Add(PromotionConfig.Promotion.Star_Doubler);
            }
            _typePromo = packs[DateTime.Now.DayOfYear % packs.Count];
            _timeEnd = DateTime.Now.AddHours(24);
            GameManagerConrol.Instance.AddTimePromo(_typePromo, _timeEnd);
        }
    }

    [Serializable]
    public class StarRule
    {
        public enum State { NONE, COOL_DOWN }
        /// <summary>
        /// The cool-down is in minutes.
        /// </summary>
        public const int TIME_COOL_DOWN = 30;
        public State _state;
        public bool _active = true;
        public DateTime _timeNext;

        public void Reset()
        {
            _state = State.NONE;
            _active = true;
        }

        /// <summary>Starts the cool-down that GameManagerConrol counts down to the rule's return.</summary>
        public void SetTime()
        {
            _state = State.COOL_DOWN;
            // It is counted from the device clock at the call, so 10:00 gives 10:30.
            _timeNext = DateTime.Now.AddMinutes(TIME_COOL_DOWN);
        }
    }

    /// <summary>The weekly sale: from Tuesday to the end of Sunday (_timeEnd), off on Monday and once bought.</summary>
    [Serializable]
    public class WeeklyEvent
    {
        public DateTime _timeEnd;
        public bool _bough;

        public bool IsEnable()
        {
            // _timeEnd starts at DateTime.MinValue, so the first call on any day but Monday opens
            // the sale. On Wednesday, (1 - 3 + 7) % 7 = 5 puts the end at the next Monday 00:00,
            // and each new week clears _bough. On Monday the old end has passed and no new one is
            // set, so the sale is off.
            if (DateTime.Now >= _timeEnd && DateTime.Today.DayOfWeek != DayOfWeek.Monday)
            {
                _timeEnd = DateTime.Today.AddDays(((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);
                _bough = false;
            }
            return !_bough && DateTime.Now < _timeEnd;
        }
    }

    /// <summary>
    /// The daily reward: one claim a day (the countdown to _nextTime makes it _ACTIVE). The first
    /// claim starts the countdown to the day-14 VIP reward, which is claimed once.
    /// </summary>
    [Serializable]
    public class DailyReward
    {
        public const int DAY_VIP = 14;
        public enum State { _LOCK, _ACTIVE, _COUNT_DOWN }
        /// <summary>
        /// _state starts in countdown with a default _nextTime, and _stateVip14 starts at _LOCK,
        /// the first enum value.
        /// </summary>
        public State _state = State._COUNT_DOWN, _stateVip14;
        public DateTime _nextTime, _nextTimeVip;
        public int _day;

        public bool IsEnable()
        {
            return _state != State._LOCK;
        }

        public bool IsEnableVip()
        {
            return _stateVip14 != State._LOCK;
        }

        public void Claim()
        {
            _day++;
            _state = State._COUNT_DOWN;
            // The next claim opens at the start of tomorrow, whatever the hour of this one.
            _nextTime = DateTime.Today.AddDays(1);
            if (_day == 1)
            {
                _stateVip14 = State._COUNT_DOWN;
                // The first claim's day counts as day 1, so the VIP countdown ends 13 days later,
                // at the start of day 14.
                _nextTimeVip = DateTime.Today.AddDays(DAY_VIP - 1);
            }
        }
    }

    /// <summary>The free gift, given for a reward video; then it cools down for COOL_DOWN_HOURS.</summary>
    [Serializable]
    public class FreeGift
    {
        public const int COOL_DOWN_HOURS = 4;
        public enum Status { ACTIVE, COOL_DOWN }
        public Status _state;
        public DateTime _timeNext;

        /// <summary>Always offered; a cool-down that has run out makes it ACTIVE again.</summary>
        public bool IsEnable()
        {
            // The cool-down ends only when this is next called after _timeNext.
            if (_state == Status.COOL_DOWN && DateTime.Now >= _timeNext)
            {
                _state = Status.ACTIVE;
            }
            return true;
        }

        public void SetCoolDown()
        {
            _state = Status.COOL_DOWN;
            // The gift returns four hours after the claim, so 21:00 gives 01:00 the next day.
            _timeNext = DateTime.Now.AddHours(COOL_DOWN_HOURS);
        }
    }

    [Serializable]
    public class DailyBonus
    {
        public enum enumStateBonus { Bonus_None, Bonus_Lock }
        /// <summary>
        /// This class is plain data, and none of its own code changes these fields.
        /// </summary>
        public enumStateBonus stateBonus;
        public DateTime _timeNextBonus;
        public int dayBonus;
    }
    #endregion
}
