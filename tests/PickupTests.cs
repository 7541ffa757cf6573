/*
 * Checks how trophies (stars, coin magnets, chests and shards) are placed on the road and
 * collected. AddTrophy decides from percentages, tutorial state and chest bookkeeping whether an
 * item appears, and OnTakeTrophy adds the reward to the save. Tests set TrophyManager and save
 * fields directly between calls, so each assert isolates one rule, and Game.Load at the start of
 * every test resets that state.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PickupTests
{
    static TrophyManager Trophies => TrophyManager._this;

    /// <summary>
    /// Builds a bare item carrying only the type and road name; each call adds a new GameObject to
    /// the scene.
    /// </summary>
    static ItemConfig Item(ItemConfig.TypeItem type, string road = "Mars_Gap")
    {
        ItemConfig item = new GameObject("Item").AddComponent<ItemConfig>();
        item._typeItem = type;
        item._inRoad = road;
        return item;
    }

    /// <summary>
    /// Places the item at the origin with index 0 and returns whether AddTrophy accepted it.
    /// </summary>
    static bool Add(ItemConfig.TypeItem type, string road = "Mars_Gap")
    {
        return Trophies.AddTrophy(Item(type, road), Vector3.zero, 0);
    }

    [Fact]
    public void ARunOverAStarSpotEndsWithOneMoreStar()
    {
        Game.Load();
        Trophy star = Trophies.ListTrophy[0];
        Assert.Equal(ItemConfig.TypeItem._Star_, star._items._typeItem);

        HudController.Instance.OnButtonStartClick();
        // Runs frames until the runner is 3 units past the star, capped at 600, so a runner that
        // never gets there fails the asserts instead of hanging.
        for (int frame = 0; MainCharacter._this._transform.position.z < star.transform.position.z + 3f && frame < 600; frame++)
            Player.Frame();
        Player.Run(0.5f);

        Assert.Equal(1, Save._star);
        Assert.False(star.gameObject.activeSelf);
        Assert.Equal("1", MainTopHud.Instance._strStar.text);
    }

    [Fact]
    public void AddTrophyRollsExceptInTheTutorialAndGatesChestsAndShards()
    {
        Game.Load();
        // With every chance at 0%, a star is still placed during the tutorial but a coin magnet is
        // not, until its chance is 100; once the tutorial is complete, the star at 0% is refused.
        Trophies._percentStar = Trophies._percentCoin = Trophies._percentShard = 0;
        Assert.True(Add(ItemConfig.TypeItem._Star_));
        Assert.False(Add(ItemConfig.TypeItem._CoinMagnet));
        Trophies._percentCoin = 100;
        Assert.True(Add(ItemConfig.TypeItem._CoinMagnet));
        Save.StateTutorial = SaveGame.StateTutorial.Complete;
        Assert.False(Add(ItemConfig.TypeItem._Star_));

        Trophies._percentChest = 100;
        // A chest at 100% is refused until _roadChestDie names a road, and then it is accepted
        // only on that road; placing one sets _isActiveChest to 2.
        Assert.False(Add(ItemConfig.TypeItem._Chest));
        MainCharacter._this._roadChestDie = "Mars_Gap";
        Assert.False(Add(ItemConfig.TypeItem._Chest, "Mars_Start"));
        Assert.True(Add(ItemConfig.TypeItem._Chest));
        Assert.Equal(2, HudController.Instance._isActiveChest);
        // With _isActiveChest at 1, a pending chest reward blocks a chest on another road;
        // clearing the flag lets it through.
        HudController.Instance._isActiveChest = 1;
        MainCharacter._this._isChestReward = true;
        Assert.False(Add(ItemConfig.TypeItem._Chest, "Mars_Start"));
        MainCharacter._this._isChestReward = false;
        Assert.True(Add(ItemConfig.TypeItem._Chest, "Mars_Start"));

        // Under LOGIC_NEW the first chest spends the spawn flag, so the second is refused, and the
        // first chest of the day is recorded in the save.
        Trophies.showChestType = TrophyManager.ShowChestLogic.LOGIC_NEW;
        Trophies.shouldSpawnChest = true;
        Assert.True(Add(ItemConfig.TypeItem._Chest));
        Assert.False(Add(ItemConfig.TypeItem._Chest));
        Assert.True(Save.spawnedFistChestInDay);

        Trophies._percentShard = 100;
        // Shards stay refused while _listShardSpawn is empty; adding an entry lets one through.
        Assert.False(Add(ItemConfig.TypeItem._Shard));
        Save._listShardSpawn.Add(3);
        Assert.True(Add(ItemConfig.TypeItem._Shard));
    }

    [Fact]
    public void DyingOnARoadWhoseChestWasNotTakenNamesThatRoad()
    {
        Game.Load();
        ItemConfig item = SegmentManager._this._listSegment.Find(r => r.name.StartsWith("Mars_Gap")).GetComponentInChildren<ItemConfig>();
        // The chest is placed on the Mars_Gap road's own item at index 3; with no input the run
        // goes on until the runner dies, at most 1800 frames.
        HudController.Instance._isActiveChest = 1;
        Trophies._percentChest = 100;
        Assert.True(Trophies.AddTrophy(item, item.transform.position, 3));

        HudController.Instance.OnButtonStartClick();
        for (int frame = 0; !MainCharacter._this.IsDie() && frame < 1800; frame++)
            Player.Frame();
        Assert.Equal("Mars_Gap", MainCharacter._this._roadChestDie);
    }

    [Fact]
    public void TheChestTimerFlagsTheFirstChestEarlyThenRespawnsUpToTheDailyCap()
    {
        Game.Load();
        Player.RemoteSetting("min_road_chest_per_day", 3);
        Player.RemoteSetting("max_road_chest_per_day", 4);
        Save.maxRoadChestPerDay = -1;
        Save.currentRoadChestCollected = 1;
        // Init rolls the daily cap from the two remote settings (3 to 4, inclusive) and resets
        // today's collected count.
        Trophies.InitChestController();
        Assert.InRange(Save.maxRoadChestPerDay, 3, 4);
        Assert.Equal(0, Save.currentRoadChestCollected);

        Trophies.initTimeChest = 30;
        Trophies.respawnTimeChest = 50;
        Trophies.chestTimer = 9;
        // Before the first chest of the day, with these settings the flag rises when the timer
        // reaches 10 but not at 9.
        Trophies.UpdateChestTimer(0);
        Assert.False(Trophies.shouldSpawnChest);
        Trophies.chestTimer = 10;
        Trophies.UpdateChestTimer(0);
        Assert.True(Trophies.shouldSpawnChest);

        // After the first chest, 10 no longer suffices; the flag rises only at 30.
        Save.spawnedFistChestInDay = true;
        Trophies.shouldSpawnChest = false;
        Trophies.UpdateChestTimer(0);
        Assert.False(Trophies.shouldSpawnChest);
        Trophies.chestTimer = 30;
        Trophies.UpdateChestTimer(0);
        Assert.True(Trophies.shouldSpawnChest);

        Trophies.shouldSpawnChest = false;
        // Once the collected count reaches the cap, the timer no longer raises the flag.
        Save.currentRoadChestCollected = Save.maxRoadChestPerDay;
        Trophies.UpdateChestTimer(0);
        Assert.False(Trophies.shouldSpawnChest);
    }

    [Fact]
    public void APetsStarBoosterAndTheStarDoublerDoubleStarsAndTheDebugChestIsAChestReward()
    {
        Game.Load();
        Trophies.OnTakeTrophy(Item(ItemConfig.TypeItem._Star_), 1);
        Assert.Equal(1, Save._star);

        // Worked numbers: one star first gives 1. With the pet booster at 100, the same pickup
        // gives 2 (1 to 3). With the star doubler as well, it gives 4 (3 to 7).
        GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[0].value = 100;
        SaveGame._this.SetPetChoosing(0);
        Trophies.OnTakeTrophy(Item(ItemConfig.TypeItem._Star_), 1);
        Assert.Equal(3, Save._star);
        Save._isDoubleStar = true;
        Trophies.OnTakeTrophy(Item(ItemConfig.TypeItem._Star_), 1);
        Assert.Equal(7, Save._star);

        // The debug menu's chest action marks a chest reward and counts one road chest collected.
        new SROptions().AddChestRun();
        Assert.True(MainCharacter._this._isChestReward);
        Assert.Equal(1, Save.currentRoadChestCollected);
    }

    [Fact]
    public void TheTimeShiftButtonSlowsTimeAndCountsDownToDisabled()
    {
        Game.Load(null, s => { s.StateTutorial = SaveGame.StateTutorial.Complete; s.passHintJump = true; s._numTimeShift = 2; s._numRunCollectChest = 1; });
        HudController.Instance.OnButtonStartClick();
        Player.Run(2f);
        // The save edit finishes the tutorial and gives 2 time shifts; after 2 seconds of running,
        // the chest is active and the time-shift button is live.
        Assert.Equal(1, HudController.Instance._isActiveChest);
        Assert.True(HudController.Instance._btTimeShift.interactable);
        Assert.True(HudController.Instance._parTimeShift.activeSelf);

        // The first press halves time; the second uses the last charge and disables the button; a
        // third leaves the count at 0 rather than below.
        HudController.Instance.OnButtonTimeShift();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(HudController.Instance._btTimeShift.interactable);
        HudController.Instance.OnButtonTimeShift();
        Assert.False(HudController.Instance._btTimeShift.interactable);
        Assert.Equal("0", HudController.Instance._numbetTimeShift.text);
        HudController.Instance.OnButtonTimeShift();
        Assert.Equal(0, Save._numTimeShift);

        // After 5.5 seconds the slow-down has ended and time runs at full speed again.
        Player.Run(5.5f);
        Assert.Equal(1f, Time.timeScale);
    }
}
