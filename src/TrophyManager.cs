/*
 * Spawns the collectible pickups (stars, coin magnets, chests and shards) placed along the track,
 * and decides whether each candidate actually appears. AddTrophy rolls a chance for each type,
 * instantiates a prefab under this object, initializes it and records it in ListTrophy.
 * OnTakeTrophy applies pet bonuses and passes the pickup on to the character. Chests follow one of
 * two modes: the old mode relies on HUD flags and a road name, while the new mode uses a per-frame
 * timer in UpdateChestTimer that raises shouldSpawnChest, which AddTrophy consumes. Chest timing
 * and the daily chest cap come from remote settings, with separate ranges for paying users.
 */
using System.Collections.Generic;
using UnityEngine;
public class TrophyManager : MonoBehaviour
{
    //Lưu tg đợi hiện ads    
    private static string INIT_TIME_CHEST = "min_init_time_chest";
    private static string RESPAWN_TIME_CHEST = "min_respawn_time_chest";
    private static string INIT_TIME_CHEST_MAX = "max_init_time_chest";
    private static string RESPAWN_TIME_CHEST_MAX = "max_respawn_time_chest";
    private static string INIT_TIME_CHEST_PU = "min_init_time_chest_PU";
    private static string RESPAWN_TIME_CHEST_PU = "min_respawn_time_chest_PU";
    private static string INIT_TIME_CHEST_PU_MAX = "max_init_time_chest_PU";
    private static string RESPAWN_TIME_CHEST_PU_MAX = "max_respawn_time_chest_PU";
    /// <summary>
    /// Keys for the range of the daily chest cap, which RandMaxChestPerDay draws from.
    /// </summary>
    private static string MAX_ROAD_CHEST = "max_road_chest_per_day";
    private static string MIN_ROAD_CHEST = "min_road_chest_per_day";
    private static string MAX_ROAD_CHEST_PU = "max_road_chest_per_day_pu";
    private static string MIN_ROAD_CHEST_PU = "min_road_chest_per_day_pu";
    /// <summary>
    /// Chooses which chest rule AddTrophy applies.
    /// </summary>
    public enum ShowChestLogic
    {
        LOGIC_OLD = 0,
        LOGIC_NEW = 1
    }
    /// <summary>
    /// Set in Awake with no check for an existing instance, so the last instance to wake replaces
    /// it.
    /// </summary>
    public static TrophyManager _this;
    public ShowChestLogic showChestType;
    /// <summary>
    /// Compared with a roll from 1 to 99, so 0 never spawns and 100 always does. With 50, rolls 1
    /// to 50 succeed, which is 50 of 99 outcomes.
    /// </summary>
    [Range(0, 100)]
    public int _percentStar = 50;
    [Range(0, 100)]
    public int _percentCoin = 50;
    [Range(0, 100)]
    public int _percentChest = 50;
    [Range(0, 100)]
    public int _percentShard = 50;

    [Header("Star Item")]
    public Trophy _starItem;
    [Header("Coin Magnet Item")]
    public Trophy _coinMagnetItem;
    [Header("Chest Item")]
    public Trophy _chestItem;
    [Header("Chest Item")]
    public Trophy _shardItem;

    //-----------------------------------------
    public List<Trophy> ListTrophy;

    //controller time
    [Header("Time show ads (secs)")]
    public float initTimeChest;
    public float respawnTimeChest;
    /// <summary>
    /// chestTimer counts play time toward the next chest. resetTimer counts time since a chest
    /// spawned in the new mode.
    /// </summary>
    public float chestTimer = 0;
    public float resetTimer = 0;

    /// <summary>
    /// Raised by UpdateChestTimer and cleared by AddTrophy when a LOGIC_NEW chest is created.
    /// </summary>
    public bool shouldSpawnChest = false;
    /// <summary>
    /// Blocks the respawn check after a chest is collected, until RestChestTimer or SetValueRun
    /// clears it.
    /// </summary>
    private bool isEatChest = false;
    /// <summary>
    /// Serves two roles: a 20-second lead subtracted from both thresholds, and the length of the
    /// window after a spawn before the timers reset.
    /// </summary>
    private readonly float OffsetChestDelay = 20;

    private float rand_offset = 20;

    /// <summary>
    /// Stays true from a new-mode spawn until resetTimer reaches OffsetChestDelay. While it is
    /// true, UpdateChestTimer keeps shouldSpawnChest false.
    /// </summary>
    private bool isSpawnedChest = false;
    public bool isPauseChestTimer = false;


    //---------------------------------------
    //FUNCTION

    void Awake()
    {
        _this = this;
    }

    /// <summary>
    /// Resets chest timing, which also redraws the remote ranges. Then it destroys every tracked
    /// trophy, or creates the list on first use.
    /// </summary>
    public void Init()
    {
        RestChestTimer();
        if (ListTrophy == null)
        {
            ListTrophy = new List<Trophy>();
        }
        else
        {
            for (int i = ListTrophy.Count - 1; i >= 0; --i)
            {
                Destroy(ListTrophy[i].gameObject);
            }
            // Destroy only removes objects at the end of the frame and does not touch the list, so
            // the list is emptied here.
            ListTrophy.Clear();
        }
    }

    /// <summary>
    /// When starGame is false, hides and destroys every tracked trophy. When it is true, nothing
    /// happens.
    /// </summary>
    public void ReSpawn(bool starGame)
    {
        if (!starGame)
        {
            for (int i = 0; i < ListTrophy.Count; ++i)
            {
                ListTrophy[i].gameObject.SetActive(false);
            }

            // Walks backwards because RemoveAt shifts every later index down by one.
            for (int i = ListTrophy.Count - 1; i >= 0; --i)
            {
                Destroy(ListTrophy[i].gameObject);
                ListTrophy.RemoveAt(i);
            }

            ListTrophy.Clear();
        }
    }

    /// <summary>
    /// Only active chests count, so chests hidden after a pickup or by segment cleanup are ignored.
    /// </summary>
    public bool HasChestRoadDie(string roadName)
    {
        for (int i = 0; i < ListTrophy.Count; ++i)
        {
            if (ListTrophy[i].gameObject.activeSelf &&
                ListTrophy[i]._items._typeItem == ItemConfig.TypeItem._Chest &&
                ListTrophy[i]._items._inRoad.Equals(roadName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true only when a trophy was created and registered. For stars and chests it also
    /// writes _radius on the passed item before Trophy.Init receives it.
    /// </summary>
    public bool AddTrophy(ItemConfig item, Vector3 position, int segmentIndex)
    {
        // The integer overload excludes the upper bound, so the roll is 1 to 99.
        int random = UnityEngine.Random.Range(1, 100);
        Trophy newTrophy = null;

        switch (item._typeItem)
        {
            case ItemConfig.TypeItem._Star_:
                // While the tutorial is incomplete, stars spawn no matter what the roll is.
                if (random <= _percentStar || SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
                {
                    newTrophy = Instantiate(_starItem, transform);

                    //Nếu đã hết giai đoạn dạy hướng dẫn thì bắt đầu đếm giờ hồi nếu có
                    if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
                    {
                        SaveGame._this.dataSaveDetail._starRule._active = false;
                        SaveGame._this.dataSaveDetail._starRule.SetTime(); // set thời gian trả sao
                        GameManagerConrol.Instance.StartUpdateTimeStarRule();
                    }
                    //Tính radius của star
                    int currentLvPower = SaveGame._this.dataSaveDetail._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Star_Magnet]._level;
                    // The pickup radius comes from the Star_Magnet power-up's level, which is used as
                    // a row index into the Star_Magnet sheet. The level must stay within that
                    // sheet's row count. Chests use 1.8 times this value.
                    item._radius = 1f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[currentLvPower].value;
                }

                break;

            case ItemConfig.TypeItem._CoinMagnet:
                if (random <= _percentCoin)
                {
                    newTrophy = Instantiate(_coinMagnetItem, transform);
                }

                break;

            case ItemConfig.TypeItem._Chest:
                // While the character's _isChestReward is set, chests are skipped in both modes.
                if (MainCharacter._this._isChestReward == false)
                {
                    switch (showChestType)
                    {
                        case ShowChestLogic.LOGIC_OLD:
                            // A chest on the road stored in _roadChestDie always spawns. Otherwise
                            // it needs both the roll and _isActiveChest equal to 1, and setting
                            // that flag to 2 blocks this second path until something sets it back
                            // to 1.
                            if (MainCharacter._this._roadChestDie.Equals(item._inRoad))
                            {
                                newTrophy = Instantiate(_chestItem, transform);
                                HudController.Instance._isActiveChest = 2;
                                HudController.Instance._isSpawnChest = false;

                                //Load Radius Chest
                                int currentLvPower = SaveGame._this.dataSaveDetail._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Star_Magnet]._level;
                                // For example, a sheet value of 3 gives stars a radius of 3 and
                                // chests a radius of 5.4.
                                item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[currentLvPower].value;
                            }
                            else if (random <= _percentChest && HudController.Instance._isActiveChest == 1)
                            {
                                newTrophy = Instantiate(_chestItem, transform);
                                HudController.Instance._isActiveChest = 2;
                                HudController.Instance._isSpawnChest = false;

                                //Load radius chest
                                int currentLvPower = SaveGame._this.dataSaveDetail._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Star_Magnet]._level;
                                item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[currentLvPower].value;
                            }
                            break;
                        case ShowChestLogic.LOGIC_NEW:
                            // Consumes the timer flag. The fields set below start the
                            // OffsetChestDelay window that UpdateChestTimer counts in resetTimer.
                            if (shouldSpawnChest)
                            {
                                newTrophy = Instantiate(_chestItem, transform);
                                HudController.Instance._isActiveChest = 2;
                                HudController.Instance._isSpawnChest = false;

                                //Load Radius Chest
                                int currentLvPower = SaveGame._this.dataSaveDetail._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Star_Magnet]._level;
                                item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[currentLvPower].value;

                                isSpawnedChest = true;
                                shouldSpawnChest = false;
                                resetTimer = 0;
                                isPauseChestTimer = false;
                                // After this, UpdateChestTimer measures against respawnTimeChest
                                // instead of initTimeChest.
                                if (!SaveGame._this.dataSaveDetail.spawnedFistChestInDay)
                                {
                                    SaveGame._this.dataSaveDetail.spawnedFistChestInDay = true;
                                }
                            }
                            break;

                    }
                }

                break;
            case ItemConfig.TypeItem._Shard:
                if (random <= _percentShard)
                {
                    // Shards need a non-empty saved shard spawn list, and a null list counts as
                    // empty.
                    if (SaveGame._this.dataSaveDetail._listShardSpawn != null)
                    {
                        if (SaveGame._this.dataSaveDetail._listShardSpawn.Count > 0)
                        {
                            newTrophy = Instantiate(_shardItem, transform);
                        }
                    }
                }
                break;
        }

        if (newTrophy != null)
        {
            newTrophy.Init(item, 1, position, segmentIndex);
            ListTrophy.Add(newTrophy);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only hides active trophies in that segment. They stay in ListTrophy and are not destroyed.
    /// Calls with a GameObject argument still resolve to Object.Destroy.
    /// </summary>
    public void Destroy(int segmentIndex)
    {
        for (int i = 0; i < ListTrophy.Count; ++i)
        {
            if (ListTrophy[i].gameObject.activeSelf && ListTrophy[i].SegmentIndex == segmentIndex)
            {
                ListTrophy[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnTakeTrophy(ItemConfig item, int characterIndex)
    {

        int numberCollect = 1;
        // A result of -1 means no pet is chosen, and the pet must also be in the choosing state.
        int currIndexPet = SaveGame._this.GetIndexPetChoosing();
        int percentHitStar = 0;
        if (currIndexPet != -1)
        {
            if (SaveGame._this.dataSaveDetail._listPet[currIndexPet]._state == SaveGame.PetState.chossing)
            {
                GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail currPetDes = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[currIndexPet];

                // Each skill slot flagged 1 overwrites percentHitStar, so the last flagged slot
                // wins. If slots 1 and 3 give 10 and 25, the result is 25.
                if (currPetDes.skill_1 == 1)
                {
                    percentHitStar = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[currPetDes.skill_1_lvl].value;
                }
                if (currPetDes.skill_2 == 1)
                {
                    percentHitStar = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[currPetDes.skill_2_lvl].value;
                }
                if (currPetDes.skill_3 == 1)
                {
                    percentHitStar = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[currPetDes.skill_3_lvl].value;
                }
            }
        }

        if (item._typeItem == ItemConfig.TypeItem._Star_)
        {
            // This roll runs from 1 to 100 inclusive. With percentHitStar at 25, a star counts
            // double 25% of the time, and at 0 it never does.
            int randSkillHitStar = UnityEngine.Random.Range(1, 101);
            if (randSkillHitStar <= percentHitStar)
            {
                numberCollect = 2;
            }
        }
        if (item._typeItem == ItemConfig.TypeItem._Chest)
        {
            // This count is checked against maxRoadChestPerDay in UpdateChestTimer.
            SaveGame._this.dataSaveDetail.currentRoadChestCollected++;
            // RestChestTimer clears isEatChest and the pause flag, so both must be set after it.
            // Otherwise the respawn check would not be blocked and the timers would keep running.
            RestChestTimer();
            isEatChest = true;
            isPauseChestTimer = true;
            // Hides every tracked chest, not only the one that was taken.
            foreach (Trophy t in ListTrophy)
            {
                if (t._items._typeItem == ItemConfig.TypeItem._Chest)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
        if (item._typeItem == ItemConfig.TypeItem._Shard)
        {
            Debug.Log("<==Shard trophy==> On take shard");
            numberCollect = 1;
        }

        MainCharacter._this.OnTakeTrophy(item._typeItem, numberCollect);
        // Runs for every trophy type, not only coins.
        CoinHitCharacter.Instace.AddHitCoin();
    }

    /// <summary>
    /// A daily cap of -1 means none has been drawn yet, so one is rolled, which also resets the
    /// daily counters. Float Random.Range includes both bounds. Missing keys fall back to 10 and
    /// 50.
    /// </summary>
    public void InitChestController()
    {
        if (SaveGame._this.dataSaveDetail.maxRoadChestPerDay == -1)
        {
            RandMaxChestPerDay(ref SaveGame._this.dataSaveDetail.maxRoadChestPerDay);
        }
        if (Pine.Unity.IAPPurchasing._this.IsPayingUser())
        {
            initTimeChest = UnityEngine.Random.Range(RemoteSettings.GetFloat(INIT_TIME_CHEST_PU, 10),
                RemoteSettings.GetFloat(INIT_TIME_CHEST_PU_MAX, 10));
            respawnTimeChest = UnityEngine.Random.Range(RemoteSettings.GetFloat(RESPAWN_TIME_CHEST_PU, 50),
                RemoteSettings.GetFloat(RESPAWN_TIME_CHEST_PU_MAX, 50));
            return;
        }

        initTimeChest = UnityEngine.Random.Range(RemoteSettings.GetFloat(INIT_TIME_CHEST, 10),
            RemoteSettings.GetFloat(INIT_TIME_CHEST_MAX, 10));
        respawnTimeChest = UnityEngine.Random.Range(RemoteSettings.GetFloat(RESPAWN_TIME_CHEST, 50),
            RemoteSettings.GetFloat(RESPAWN_TIME_CHEST_MAX, 50));

    }

    /// <summary>
    /// Zeroes both timers and redraws the timing. isSpawnedChest is left as it is.
    /// </summary>
    public void RestChestTimer()
    {
        chestTimer = 0;
        resetTimer = 0;
        isEatChest = false;
        shouldSpawnChest = false;
        InitChestController();
        isPauseChestTimer = false;
    }

    public void PauseChestTimer()
    {
        isPauseChestTimer = true;
    }

    /// <summary>
    /// Clears the flags, including isSpawnedChest, but keeps the timer values.
    /// </summary>
    public void SetValueRun()
    {
        isEatChest = false;
        shouldSpawnChest = false;
        isPauseChestTimer = false;
        isSpawnedChest = false;
    }

    public void UpdateChestTimer(float deltatime)
    {
        // chestTimer only advances during play while unpaused. resetTimer below ignores the screen
        // state.
        if (!isPauseChestTimer && HudController.Instance.GetLastScreenStatus() ==  HudController.ScreenStatus._PLAYGAME)
        {
            chestTimer += deltatime;
        }
        if (isSpawnedChest && !isPauseChestTimer)
        {
            resetTimer += deltatime;
            if (resetTimer >= OffsetChestDelay)
            {
                resetTimer = 0;
                // Zeroing chestTimer means the next interval is counted from the end of the
                // window, not from the spawn.
                chestTimer = 0;
                isSpawnedChest = false;
            }
        }
        // Once the daily cap is reached, no new flag is raised, but a flag that is already raised
        // stays set.
        if (SaveGame._this.dataSaveDetail.currentRoadChestCollected >= SaveGame._this.dataSaveDetail.maxRoadChestPerDay)
        {
            return;
        }
        // With initTimeChest at 10, the threshold is -10, so the flag rises on the first update.
        // With respawnTimeChest at 50, the respawn threshold is 30.
        if (!SaveGame._this.dataSaveDetail.spawnedFistChestInDay && chestTimer >= (initTimeChest - OffsetChestDelay))
        {
            if (!isSpawnedChest)
            {
                shouldSpawnChest = true;
            }
            else
            {
                shouldSpawnChest = false;
            }

        }
        if (SaveGame._this.dataSaveDetail.spawnedFistChestInDay && chestTimer >= (respawnTimeChest - OffsetChestDelay) && !isEatChest)
        {
            if (!isSpawnedChest)
            {
                shouldSpawnChest = true;
            }
            else
            {
                shouldSpawnChest = false;
            }
        }
    }

    /// <summary>
    /// Resets the daily counters before drawing. The integer range excludes its maximum, so +1
    /// makes it inclusive: min 5 and max 8 give 5 to 8.
    /// </summary>
    public void RandMaxChestPerDay(ref int maxChest)
    {
        SaveGame._this.dataSaveDetail.currentRoadChestCollected = 0;
        SaveGame._this.dataSaveDetail.spawnedFistChestInDay = false;
        if (Pine.Unity.IAPPurchasing._this.IsPayingUser())
        {
            maxChest = UnityEngine.Random.Range(RemoteSettings.GetInt(MIN_ROAD_CHEST_PU, 5), RemoteSettings.GetInt(MAX_ROAD_CHEST_PU, 5) + 1);
            return;
        }
        maxChest = UnityEngine.Random.Range(RemoteSettings.GetInt(MIN_ROAD_CHEST, 10), RemoteSettings.GetInt(MAX_ROAD_CHEST, 10) + 1);

    }
}
