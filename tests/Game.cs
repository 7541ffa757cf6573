using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does: a fresh engine, the main scene, frames until loading is done.</summary>
static class Game
{
    /// <summary>Loads the main scene with its save in <paramref name="dataPath"/> (a new folder when null).</summary>
    public static void Load(string dataPath = null, Action<SaveGame.DataSaveDetail> editSave = null)
    {
        Player.Reset();
        if (dataPath != null)
            Player.PersistentDataPath = dataPath;
        if (editSave != null)
        {
            SaveGame.DataSaveDetail save = new SaveGame.DataSaveDetail();
            editSave(save);
            File.WriteAllText(SavePath, Newtonsoft.Json.JsonConvert.SerializeObject(save));
        }
        MainScene.Load();
        WaitForLoad();
    }

    /// <summary>Runs frames until the loaded scene is done loading, at most <paramref name="maxFrames"/>.</summary>
    public static void WaitForLoad(int maxFrames = 600)
    {
        // The first frame's Start clears the flag left by an earlier game.
        int frames = 0;
        do
            Player.Frame();
        while (!GameManagerConrol.LoadComplete && ++frames < maxFrames);
        Assert.True(GameManagerConrol.LoadComplete);
    }

    /// <summary>Rebuilds the road (an event road when <paramref name="isEvent"/>) from seeds 1, 2... until <paramref name="wanted"/> holds for its segments.</summary>
    public static void RoadWhere(Func<List<GameObject>, bool> wanted, bool isEvent = false)
    {
        for (int seed = 1; !wanted(SegmentManager._this._listSegment); seed++)
        {
            UnityEngine.Random.InitState(seed);
            SegmentManager._this.Respawn(isEvent);
        }
    }

    /// <summary>A road with a straight segment, the one with a rock.</summary>
    public static bool WithRock(List<GameObject> roads) => roads.Exists(r => r.name.Contains("Straight"));

    public static string SavePath => SaveGame.GetPath();

    public static SaveGame.DataSaveDetail Save => SaveGame._this.dataSaveDetail;
}
