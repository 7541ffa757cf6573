/*
 * Checks start-up and saving. Loading reaches the main menu and writes the save, and a reload from
 * the same data folder reads values back. The tutorial state picks the control type and whether
 * the top-left panel shows, and both the quit dialog and the star-rule timer write the save.
 * Game.Load takes an optional data folder and a callback that edits the save for that load.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingReachesTheMainMenuAndWritesTheSave()
    {
        Game.Load();

        Assert.Equal(HudController.ScreenStatus._MAINMENU, HudController.Instance.GetLastScreenStatus());
        Assert.True(File.Exists(Game.SavePath));
    }

    [Fact]
    public void ASecondLaunchReadsTheSaveBack()
    {
        Game.Load();
        // The folder is kept so the second Load reads the same save file.
        string data = Player.PersistentDataPath;
        SaveGame._this.dataSaveDetail.currentCoin = 123;
        // DataSave writes the changed coin count to disk before the reload.
        SaveGame._this.DataSave();

        Game.Load(data);

        Assert.Equal(123, SaveGame._this.dataSaveDetail.currentCoin);
    }

    [Fact]
    public void TheTutorialStateChoosesTheControlsAndTheTopPanels()
    {
        Game.Load();
        Player.Run(1);
        Assert.Equal(MainCharacter.enumCharacterTypeControl.ControlType3, MainCharacter._this._typeControl);
        // Before the tutorial is complete, the top-left panel is hidden (alpha 0) and ControlType3
        // is used.
        Assert.Equal(0f, HudController.Instance._rectTopLeft.GetComponent<CanvasGroup>().alpha);

        Game.Load(null, save => save.StateTutorial = SaveGame.StateTutorial.Complete);
        Player.Run(1);
        Assert.Equal(MainCharacter.enumCharacterTypeControl.ControlType1, MainCharacter._this._typeControl);
        Assert.Equal(1f, HudController.Instance._rectTopLeft.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void YesOnTheQuitDialogSavesTheGame()
    {
        Game.Load();
        SaveGame._this.dataSaveDetail.currentCoin = 4321;
        // Escape opens the quit dialog, and one frame lets it appear before Yes is pressed.
        Player.PressKey(KeyCode.Escape);
        Player.Frame();
        HudController.Instance._dialog.OnButtonYes();

        Assert.True(Player.QuitRequested);
        Assert.Equal(4321, (int)JObject.Parse(File.ReadAllText(Game.SavePath))["currentCoin"]);
    }

    [Fact]
    public void AnExpiredTimerSavesTheGame()
    {
        Game.Load();
        // A cool-down that ends next month is not over yet.
        SaveGame._this.dataSaveDetail._starRule._state = SaveGame.StarRule.State.COOL_DOWN;
        // For example, on 15 March this gives 1 April.
        SaveGame._this.dataSaveDetail._starRule._timeNext = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
        GameManagerConrol.Instance.StartUpdateTimeStarRule();
        Player.Run(1.5f);
        Assert.Equal(SaveGame.StarRule.State.COOL_DOWN, SaveGame._this.dataSaveDetail._starRule._state);

        SaveGame._this.dataSaveDetail._starRule._timeNext = DateTime.Now.AddSeconds(-1);
        // The cool-down state is written first, so the NONE found on disk later can only come from
        // the timer's own save.
        SaveGame._this.DataSave();
        GameManagerConrol.Instance.StartUpdateTimeStarRule();

        Player.Run(1.5f);

        Assert.Equal("NONE", (string)JObject.Parse(File.ReadAllText(Game.SavePath))["_starRule"]["_state"]);
    }
}
