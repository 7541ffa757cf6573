/*
 * Checks debug-menu actions reached through SROptions.Current. AddCoin and Skiptutorial are
 * expected to reach both the save file on disk and the coin label. UnlockRelic is expected to
 * change nothing for a RelicID outside the relic list and to complete only the chosen relic for a
 * valid one.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
    [Fact]
    public void AddCoinAndSkipTutorialReachTheSave()
    {
        Game.Load();

        SROptions.Current.AddCoin();
        SROptions.Current.Skiptutorial();
        // The file is read only after the app is paused, the point at which the test expects the
        // save to be on disk.
        Player.Pause(true);

        JObject save = JObject.Parse(File.ReadAllText(Game.SavePath));
        Assert.Equal(10000, (int)save["currentCoin"]);
        Assert.Equal("Complete", (string)save["StateTutorial"]);
        Assert.Equal("10000", MainTopHud.Instance._strCoin.text);
    }

    [Fact]
    public void ARelicIdOutOfRangeChangesNothing()
    {
        Game.Load();
        var relics = SaveGame._this.dataSaveDetail._listRelic;

        // -1 and relics.Count are the first ids just outside the list on either side.
        foreach (int id in new[] { -1, relics.Count })
        {
            SROptions.Current.RelicID = id;
            SROptions.Current.UnlockRelic();
        }
        Assert.All(relics, relic => Assert.Equal(SaveGame.Relic.StateRelic.Relic_Lock, relic._state));

        SROptions.Current.RelicID = 1;
        SROptions.Current.UnlockRelic();
        // Only index 1 may be complete, so the valid unlock touched no other relic.
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, relics.Count).Where(i => relics[i]._state == SaveGame.Relic.StateRelic.Relic_Complete));
    }
}
