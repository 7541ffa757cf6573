/*
 * Drives time-based features: the weekly special event, the daily reward, the free gift and pause
 * notifications. Each test seeds the save through the Game.Load callback, runs the game for set
 * periods and reads state back from memory, the HUD or the save file. The game reads the real
 * clock, so several asserts take the branch for today's weekday. Tutored marks the tutorial
 * complete, because the menu shows no event HUD during the tutorial.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TimedTests
{
    static void Tutored(SaveGame.DataSaveDetail save)
    {
        save.StateTutorial = SaveGame.StateTutorial.Complete;
    }

    /// <summary>Plays the event from the menu; <paramref name="beforeRun"/> runs once its road is built, before the run starts.</summary>
    static void PlayEventFromMenu(Action beforeRun = null)
    {
        // Waits for the menu, opens the weekly event HUD, presses play on the first entry, then
        // runs the hook once the road is built and lets the run start.
        Player.Run(3);
        HudController.Instance._hudWeeklyEvent.OnButtonClick();
        Player.Run(2);
        HudController.Instance._hudEventPlaying.OnButtonPlay(0);
        Player.Run(2);
        beforeRun?.Invoke();
        Player.Run(2);
    }

    [Fact]
    public void TheEventPlayButtonStartsAnEventRunFreeFirstThenForStars()
    {
        Game.Load(null, save =>
        {
            Tutored(save);
            save._star = 20;
            // Both states are active so the first play is free, and an end one day away keeps the
            // event open.
            save._specialEvent._state = save._specialEvent._stateFree = SaveGame.SpecialEvent.Status.ACTIVE;
            save._specialEvent._timeEnd = DateTime.Now.AddDays(1);
        });
        string data = Player.PersistentDataPath;
        PlayEventFromMenu();
        Assert.True(HudController.Instance._isPlayGame);
        // The free play costs no stars and closes the free state.
        Assert.Equal(20, SaveGame._this.dataSaveDetail._star);
        Assert.Equal(SaveGame.SpecialEvent.Status.CLOSE, SaveGame._this.dataSaveDetail._specialEvent._stateFree);
        SaveGame._this.DataSave();

        // Reloading the same folder makes the second play paid. It costs star_price from the first
        // parameter row, and the play count reaches 2.
        Game.Load(data);
        PlayEventFromMenu();
        int price = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].star_price;
        Assert.True(HudController.Instance._isPlayGame);
        Assert.Equal(20 - price, SaveGame._this.dataSaveDetail._star);
        Assert.Equal(2, SaveGame._this.dataSaveDetail._specialEvent._numPlay);
    }

    [Fact]
    public void AnEventRunThatReachesItsLastRoadUnlocksTheWeeksCharacter()
    {
        Game.Load(null, save =>
        {
            Tutored(save);
            save.RatingState = -1;
            save._specialEvent._state = save._specialEvent._stateFree = SaveGame.SpecialEvent.Status.ACTIVE;
            save._specialEvent._timeEnd = DateTime.Now.AddDays(1);
        });
        // The event road ends with the roads built at its start, here with no rock to run into.
        SegmentManager._this._maxRoadEvent = SegmentManager._this._numSegment;
        PlayEventFromMenu(() => Game.RoadWhere(roads => !Game.WithRock(roads), true));
        // Up to 3600 frames are run until the character dies and the run ends. The extra frame
        // lets the reward open, which must be the special event chest, with the character from the
        // first event line bought.
        for (int frame = 0; !MainCharacter._this.IsDie() && frame < 3600; frame++)
            Player.Frame();
        Player.Frame();

        int character = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[0].character_id;
        Assert.Equal(HudController.TypeOpenChest._Special_Event, HudController.Instance._hudOpenReward._type);
        Assert.Equal(SaveGame.CharacterState.bough, Game.Save.listCharacterShop[character].state);
    }

    [Fact]
    public void AnEventEndingWithNoEventHudGoesOnWithoutAnError()
    {
        // In the tutorial the menu shows no event HUD.
        Game.Load(null, save =>
        {
            save._specialEvent._state = SaveGame.SpecialEvent.Status.ACTIVE;
            save._specialEvent._eventFromRemote = true;
            save._specialEvent._timeEnd = DateTime.Now.AddDays(1);
        });
        // The end time is moved into the past after loading, so the event ends during the run
        // below.
        Game.Save._specialEvent._timeEnd = DateTime.Now.AddSeconds(-1);
        TextWriter errors = Console.Error;
        StringWriter caught = new StringWriter();
        // Error output is captured to check that nothing is written, and it is restored in finally
        // even if the run throws.
        Console.SetError(caught);
        try
        {
            Player.Run(1.5f);
        }
        finally
        {
            Console.SetError(errors);
        }

        Assert.Null(HudController.Instance._hudWeeklyEvent);
        Assert.Equal(SaveGame.SpecialEvent.Status.CLOSE, Game.Save._specialEvent._state);
        Assert.Equal("", caught.ToString());
    }

    [Fact]
    public void ARemoteEventConfigNamesTheEventAndItsBonus()
    {
        bool monday = DateTime.Today.DayOfWeek == DayOfWeek.Monday;
        Game.Load(null, save =>
        {
            Tutored(save);
            // Reaching PLAY_TO_UNLOCK plays enables the event, so the remote config can name it.
            save._countPlay = SaveGame.SpecialEvent.PLAY_TO_UNLOCK;
            // Fetched before the scene starts the week's event.
            Player.RemoteSetting(RemoteConfigConstant.SPECIAL_EVENT, "{\"_eventName\":\"SNOW HUNT\",\"_charId\":31}");
        });
        Player.Run(3);

        // On Monday the week's event is closed, and starts no event.
        Assert.Equal(!monday, Game.Save._specialEvent.IsInRemoteSpecialEvent());
        if (!monday)
        {
            Assert.Equal("SNOW HUNT", HudController.Instance._hudWeeklyEvent._strTitle.text);
            Assert.Equal("Vic", HudController.Instance._hudWeeklyEvent._charName.text);
        }
    }

    [Fact]
    public void EachFeatureIsOnAcrossItsTimes()
    {
        Game.Load();
        bool monday = DateTime.Today.DayOfWeek == DayOfWeek.Monday;
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;

        SaveGame.SpecialEvent ev = d._specialEvent;
        // The event is disabled until the play count reaches PLAY_TO_UNLOCK. It then starts ACTIVE
        // and ends on the next Monday, or on Monday starts CLOSE and ends Tuesday, within 6 days
        // either way.
        Assert.False(ev.IsEnable());
        d._countPlay = SaveGame.SpecialEvent.PLAY_TO_UNLOCK;
        Assert.True(ev.IsEnable());
        Assert.Equal(monday ? SaveGame.SpecialEvent.Status.CLOSE : SaveGame.SpecialEvent.Status.ACTIVE, ev._state);
        Assert.Equal(monday ? DayOfWeek.Tuesday : DayOfWeek.Monday, ev._timeEnd.DayOfWeek);
        Assert.InRange((ev._timeEnd - DateTime.Now).TotalDays, 0, 6);
        ev._state = SaveGame.SpecialEvent.Status.ACTIVE;
        // An end one hour past makes IsEnable close the event and advance the week to 1.
        ev._timeEnd = DateTime.Now.AddHours(-1);
        ev.IsEnable();
        Assert.Equal(SaveGame.SpecialEvent.Status.CLOSE, ev._state);
        Assert.Equal(1, ev._week);
        ev._numPlay = 3;
        // A second passed end resets the play count to 0, except on Monday, where 3 is kept.
        ev._timeEnd = DateTime.Now.AddSeconds(-1);
        ev.IsEnable();
        Assert.Equal(monday ? 3 : 0, ev._numPlay);

        // The weekly offer is on except on Monday, and buying it turns it off.
        Assert.Equal(!monday, d._weeklyEvent.IsEnable());
        d._weeklyEvent._bough = true;
        Assert.False(d._weeklyEvent.IsEnable());

        Assert.False(d._dailyReward.IsEnableVip());
        // Claiming turns on the VIP reward and sets the next time to midnight tomorrow.
        d._dailyReward.Claim();
        Assert.True(d._dailyReward.IsEnable() && d._dailyReward.IsEnableVip());
        Assert.Equal(DateTime.Today.AddDays(1), d._dailyReward._nextTime);

        d._freeGift.SetCoolDown();
        d._freeGift.IsEnable();
        Assert.Equal(SaveGame.FreeGift.Status.COOL_DOWN, d._freeGift._state);
        // The cool-down ends once the next time is reached, and IsEnable turns the gift ACTIVE.
        d._freeGift._timeNext = DateTime.Now;
        d._freeGift.IsEnable();
        Assert.Equal(SaveGame.FreeGift.Status.ACTIVE, d._freeGift._state);
    }

    [Fact]
    public void TheDailyRewardCountdownTurnsItActiveAtZero()
    {
        Game.Load(null, save =>
        {
            Tutored(save);
            // A next time one hour away keeps the reward in count-down, then a next time of now
            // makes it ACTIVE within 1.5 of Run. The HUD shows COLLECT, and the save is written
            // with the new state.
            save._dailyReward._nextTime = DateTime.Now.AddHours(1);
        });
        Player.Run(1.5f);
        Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, SaveGame._this.dataSaveDetail._dailyReward._state);

        SaveGame._this.dataSaveDetail._dailyReward._nextTime = DateTime.Now;
        Player.Run(1.5f);

        Assert.Equal(SaveGame.DailyReward.State._ACTIVE, SaveGame._this.dataSaveDetail._dailyReward._state);
        Assert.Equal("COLLECT", HudController.Instance._hudDailyRewardCollect._strTime.text);
        Assert.Equal("_ACTIVE", (string)JObject.Parse(File.ReadAllText(Game.SavePath))["_dailyReward"]["_state"]);
    }

    [Fact]
    public void TheEventResetGrantsAFreePlayUnlessFreeOnSunday()
    {
        // The game reads the clock, so each day checks the branch of its own weekday.
        Game.Load(null, save =>
        {
            Tutored(save);
            save._specialEvent._state = SaveGame.SpecialEvent.Status.ACTIVE;
            save._specialEvent._stateFree = SaveGame.SpecialEvent.Status.CLOSE;
            save._specialEvent._numPlay = 1;
            save._specialEvent._timeEnd = DateTime.Now.AddDays(1);
            save._specialEvent._timeResetDay = DateTime.Now.AddSeconds(-1);
        });
        Player.Run(1.5f);

        // On Sunday the free state becomes FREEE and the play count stays 1. Other days the free
        // play is granted as ACTIVE, and the count resets to 0.
        bool sunday = DateTime.Now.DayOfWeek == DayOfWeek.Sunday;
        Assert.Equal(sunday ? SaveGame.SpecialEvent.Status.FREEE : SaveGame.SpecialEvent.Status.ACTIVE, SaveGame._this.dataSaveDetail._specialEvent._stateFree);
        Assert.Equal(sunday ? 1 : 0, SaveGame._this.dataSaveDetail._specialEvent._numPlay);
    }

    [Fact]
    public void APauseSchedulesNotificationsForWhatIsCoolingDown()
    {
        Game.Load(null, save =>
        {
            Tutored(save);
            save.enabledNotify = true;
            // The gift starts its cool-down and the event is closed but ends tomorrow, so both
            // should have notifications scheduled.
            save._freeGift.SetCoolDown();
            save._specialEvent._state = SaveGame.SpecialEvent.Status.CLOSE;
            save._specialEvent._timeEnd = DateTime.Now.AddDays(1);
        });
        Player.Run(1);

        Player.Pause(true);
        ScheduledNotification gift = NotificationManager.Scheduled.Single(n => n.message == "Free Gift is ready! Hurry!");
        // The gift's delay falls between 3.9 and 4 hours, since its cool-down has already run for
        // the time spent loading.
        Assert.InRange(gift.delay.TotalHours, 3.9, 4);
        Assert.Contains(NotificationManager.Scheduled, n => n.message == "New Treasure Hunt Event Opens!");

        // Resuming clears every scheduled notification.
        Player.Pause(false);
        Assert.Empty(NotificationManager.Scheduled);
    }
}
