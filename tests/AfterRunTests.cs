/*
 * Plays whole runs through the Player harness and checks what the game does at and after a
 * runner's death: the revive panel, the result screen, a return to the menu, the back key,
 * pausing, queued pop-ups and post-run ads. Each test loads a save with Game.Load, usually through
 * LoadPlayed. It then presses HUD buttons directly and advances time with Player.Run or
 * Player.Frame before it reads HUD, character and save state. RunToDeath gives the tests one
 * shared way to kill the runner by holding a touch at a fixed screen point.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AfterRunTests
{
    /// <summary>
    /// Read again on every use rather than cached, so each access gets the instance current after
    /// the latest Game.Load.
    /// </summary>
    static HudController Hud => HudController.Instance;

    /// <summary>
    /// The edit runs after the defaults, so it can override them. The rating test, for example,
    /// puts RatingState back to 0 to get the rating dialog, where every other caller keeps -1.
    /// </summary>
    static void LoadPlayed(Action<SaveGame.DataSaveDetail> edit = null)
    {
        Game.Load(null, save =>
        {
            save.StateTutorial = SaveGame.StateTutorial.Complete;
            save._dayLogin._lastDay = DateTime.Now.Date;
            save.RatingState = -1;
            edit?.Invoke(save);
        });
    }

    /// <summary>Starts a run and steers off the path until the runner falls to its death.</summary>
    static void RunToDeath(bool pressStart = true)
    {
        // Callers that have already pressed start and confirmed the run dialog pass false so that
        // start is not pressed a second time.
        if (pressStart)
            Hud.OnButtonStartClick();
        Player.Run(1f);
        // The touch begins at screen point (1500, 500) and is held for three seconds of play. The
        // Ended touch and one frame then follow before the death check.
        Player.Touch(0, 1500, 500, TouchPhase.Began);
        Player.Run(3f);
        Player.Touch(0, 1500, 500, TouchPhase.Ended);
        Player.Frame();
        Assert.True(MainCharacter._this.IsDie());
    }

    [Fact]
    public void ARunThatDiesAndSkipsTheReviveEndsBackInTheMenuWithItsResultKept()
    {
        // With _countPlay at 3, the start button brings up a dialog (DialogTests gets
        // _dialogSellectRun from the same setup). OnButtonRun confirms it, and so RunToDeath is
        // called with pressStart false.
        LoadPlayed(save => save._countPlay = 3);
        Hud.OnButtonStartClick();
        Hud._dialog.OnButtonRun();
        RunToDeath(false);
        Assert.True(HudManager._this._revivePanel.activeSelf);

        Hud.OnButtonSkipRevice();
        Player.Run(1f);
        // The score is read after the skip and one second of play, then compared with the result
        // label, the menu high score and the file on disk.
        int score = MainCharacter._this._score;
        Assert.True(score > 0);
        Assert.Equal(score.ToString(), Hud._hudResult._txtScore.text);

        HudManager._this.OnButtonTapToMainMenu();
        Player.Run(0.5f);
        Assert.False(Hud._isPlayGame);
        // Compared with == rather than Assert.Null, so that the UnityEngine.Object comparison
        // applies and a destroyed result screen counts as gone.
        Assert.True(Hud._hudResult == null);
        Assert.Equal(new[] { HudController.ScreenStatus._MAINMENU }, Hud._listScreenStatus);
        Assert.Equal(score.ToString(), MainTopHud.Instance._strHighScore.text);
        // Reads the JSON on disk, so the asserts prove the result was written out and not only
        // held in SaveGame._this.
        SaveGame.DataSaveDetail saved = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveGame.DataSaveDetail>(File.ReadAllText(Game.SavePath));
        Assert.Equal(score, saved._highScore);
        // The save started at 3 plays, so this one run brings it to 4.
        Assert.Equal(4, saved._countPlay);
        Assert.Equal(1, SaveGame._this.dataSaveDetail._questProgress[2]);
    }

    [Fact]
    public void TheRunAfterADeathHasThePauseButtonAgain()
    {
        LoadPlayed();
        RunToDeath();
        // The pause button is hidden once the runner is dead. The rest of the test checks that the
        // next run shows it again and that it can be pressed.
        Assert.False(Hud._btPause.gameObject.activeSelf);
        Hud.OnButtonSkipRevice();
        Player.Run(1f);
        HudManager._this.OnButtonTapToMainMenu();
        Player.Run(1f);

        Hud.OnButtonStartClick();
        Player.Run(1f);
        Assert.True(Hud._btPause.gameObject.activeSelf);
        Assert.True(Hud._btPause.interactable);
    }

    [Fact]
    public void AnUnratedPlayerIsAskedToRateAfterARunAndTheQuestsAreCheckedWhenItCloses()
    {
        LoadPlayed(save => save.RatingState = 0);
        RunToDeath();
        Hud.OnButtonSkipRevice();
        Player.Run(1f);
        // While the rating dialog is open, the finished run has not yet counted toward quest slot
        // 2, and no result screen exists.
        Assert.Equal(Dialog.TypeDialog.Ratting, Hud._dialog._type);
        Assert.Equal(0, Game.Save._questProgress[2]);
        Assert.True(Hud._hudResult == null);

        // Closing the rating dialog with No is what lets the quest check and the result screen go
        // ahead.
        Hud._dialog.OnButtonNo();
        Player.Run(1f);
        Assert.Equal(1, Game.Save._questProgress[2]);
        Assert.NotNull(Hud._hudResult);
    }

    [Fact]
    public void TheBackKeyOpensTheQuitDialogInTheMenuClosesADialogAndDoesNothingWhileTimeIsFrozen()
    {
        Game.Load();
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        // In the menu, Escape opens the Quit_Game dialog and stops time.
        Assert.Equal(Dialog.TypeDialog.Quit_Game, Hud._dialog._type);
        Assert.Equal(0f, Time.timeScale);

        Player.Run(1f);
        // A second Escape, one second later, closes the dialog even though timeScale is 0. It
        // leaves only the main menu on the screen list and time back at 1.
        Player.PressKey(KeyCode.Escape);
        Player.Run(1f);
        Assert.False(Hud._dialog.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { HudController.ScreenStatus._MAINMENU }, Hud._listScreenStatus);

        Hud.OnButtonStartClick();
        Player.Run(2f);
        Hud.OnButtonPauseClick();
        Player.Run(1f);
        // During a paused run, Escape neither opens a dialog nor unpauses. Time stays at 0 and the
        // last screen stays _PLAYGAME.
        Player.PressKey(KeyCode.Escape);
        Player.Run(1f);
        Assert.False(Hud._dialog.gameObject.activeSelf);
        Assert.True(Hud._isPauseGame);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(HudController.ScreenStatus._PLAYGAME, Hud.GetLastScreenStatus());
    }

    [Fact]
    public void TheBackKeyKeepsTheRunOfADeadRunner()
    {
        LoadPlayed();
        RunToDeath();
        // After a death, Escape keeps the run screen and the revive panel rather than leaving the
        // run.
        Player.PressKey(KeyCode.Escape);
        Player.Run(1f);
        Assert.Equal(HudController.ScreenStatus._PLAYGAME, Hud.GetLastScreenStatus());
        Assert.True(HudManager._this._revivePanel.activeSelf);
    }

    [Fact]
    public void PausingTwiceGivesBackTheTimeScaleOfTheRunAfterTheCountdown()
    {
        LoadPlayed();
        Hud.OnButtonStartClick();
        Player.Run(2f);
        // A scale other than 1 is set mid-run so that the test can tell the run's own scale from a
        // default.
        Time.timeScale = 0.5f;
        Hud.OnButtonPauseClick();
        Player.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        // A second pause while time is already frozen (the background pause goes through the same call).
        Hud.OnPauseRun();
        Player.Run(1f);
        // The z position is taken before continuing. It must not change during the first three
        // seconds, which is the countdown, and after two more seconds the scale must be back to
        // 0.5, not the 0 in force when the second pause came.
        float z = MainCharacter._this._transform.position.z;
        HudChallenges.Instance.OnButtonChallengeTapToContinue();
        Player.Run(3f);
        Assert.Equal(z, MainCharacter._this._transform.position.z);
        Player.Run(2f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Hud._isPauseGame);
        Assert.True(MainCharacter._this._isRunning);
    }

    [Fact]
    public void ARevivePaysStarsAndTooFewStarsOfferToBuyThemWithoutReviving()
    {
        // Purchases through the store fail, so the later Buy_More_Star offer cannot add stars.
        StoreStandIn.TestPaymentSucceeds = false;
        // The save starts with 7 stars and the first revive leaves 2, so a revive costs 5. The
        // second death then finds too few stars.
        LoadPlayed(save => save._star = 7);
        RunToDeath();
        Hud.OnButtonRevice();
        Player.Run(5f);
        Assert.Equal(2, SaveGame._this.dataSaveDetail._star);
        Assert.True(MainCharacter._this._isRunning);
        Assert.False(HudManager._this.touchRevive);

        // The touch begins but never ends, so the revived runner is steered off the path and dies
        // again within three seconds.
        Player.Touch(0, 1500, 500, TouchPhase.Began);
        Player.Run(3f);
        Assert.True(MainCharacter._this.IsDie());
        Hud.OnButtonRevice();
        Player.Run(1f);
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, Hud._dialog._type);
        // Accepting the offer attempts a purchase that fails, so the runner stays dead with 2
        // stars until the revive is skipped.
        Hud._dialog.OnButtonYes();
        Player.Run(2f);
        Assert.True(MainCharacter._this.IsDie());
        Assert.Equal(2, SaveGame._this.dataSaveDetail._star);
        Hud.OnButtonSkipRevice();
        Player.Run(1f);
        Assert.NotNull(Hud._hudResult);
    }

    [Fact]
    public void PopUpsComeOneAtATimeAtLeastASecondApart()
    {
        LoadPlayed();
        Player.Run(2f);
        // Marks earlier appearances done so that the two ShowAppear calls are the only ones
        // queued.
        Hud.SetDoneAppear();
        Hud.ShowAppear(HudController.TypeAppear.Dialog_Unlock_Mode);
        Hud.ShowAppear(HudController.TypeAppear.Dialog_Ask_Notify);
        // Nothing shows at 0.9 seconds and the first pop-up shows by 1.1 seconds. The second stays
        // queued for as long as the first is open.
        Player.Run(0.9f);
        Assert.Equal(HudController.TypeAppear.None, Hud._currentTypeAppear);
        Player.Run(0.2f);
        Assert.Equal(HudController.TypeAppear.Dialog_Unlock_Mode, Hud._currentTypeAppear);
        Player.Run(2f);
        Assert.Equal(HudController.TypeAppear.Dialog_Unlock_Mode, Hud._currentTypeAppear);

        Hud._dialog.OnButtonYes();
        // After the first pop-up closes, nothing shows for the next half second, and the second
        // pop-up appears within a further second.
        Player.Run(0.5f);
        Assert.Equal(HudController.TypeAppear.None, Hud._currentTypeAppear);
        Player.Run(1f);
        Assert.Equal(HudController.TypeAppear.Dialog_Ask_Notify, Hud._currentTypeAppear);
    }

    [Fact]
    public void ThePopupAdAfterARunIsSkippedForPremiumPlayersAndPastTheDailyMaximum()
    {
        AdsManagerController.PopupReady = true;
        int[] shown = new int[3];
        // The three loads cover a normal player (0 → 1 ad shown), a premium player (stays 0) and a
        // player already at 30 ads today (stays 30).
        for (int i = 0; i < 3; i++)
        {
            // The edit reads the shared loop variable i, so it relies on Game.Load applying the
            // edit before the loop moves on.
            LoadPlayed(save =>
            {
                save._timeShowAds = 100f;
                save.isPremium = i == 1;
                save._numAdsShowInDay = i == 2 ? 30 : 0;
            });
            RunToDeath();
            Hud.OnButtonSkipRevice();
            Player.Run(1f);
            shown[i] = SaveGame._this.dataSaveDetail._numAdsShowInDay;
        }
        // PopupReady is static, so it is set back before the assert in case the assert throws.
        AdsManagerController.PopupReady = false;
        Assert.Equal(new[] { 1, 0, 30 }, shown);
    }
}
