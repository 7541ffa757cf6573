/*
 * Checks the road builder. The starting segments lie ahead of the runner, tiles are named after
 * their path class, and generated objects sit under their models with trophies placed on items.
 * Other tests cover unknown-tile fallback, quality-based detail, materials by name, event variants
 * and recycling of passed segments. Roads reads the segment manager's live list, and Model returns
 * the first generator with the given model name across all roads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
    static List<GameObject> Roads => SegmentManager._this._listSegment;

    static ObstacleGenModel Model(string name)
    {
        // First throws when no road has that model, so some tests call RoadWhere(WithRock) first
        // to make sure a rock exists.
        return Roads.SelectMany(r => r.GetComponentsInChildren<ObstacleGenModel>()).First(m => m.ModelGen.name == name);
    }

    [Fact]
    public void LoadingBuildsTheFirstSegmentsAheadWithTheirTilesModelsAndItems()
    {
        Game.Load();
        Game.RoadWhere(Game.WithRock);

        Assert.Equal(5, Roads.Count);
        Assert.Equal("Mars_Start_0", Roads[0].name);
        Vector3 runner = MainCharacter._this._transform.position;
        // Distances must grow strictly from each road to the next, so the segments run ahead in
        // order.
        for (int i = 1; i < Roads.Count; i++)
            Assert.True(Vector3.Distance(runner, Roads[i].transform.position) > Vector3.Distance(runner, Roads[i - 1].transform.position));
        foreach (PathModel path in Roads.SelectMany(r => r.GetComponentsInChildren<PathModel>()))
            Assert.Equal(path.className, path.transform.GetChild(0).name);
        // Each generated object is parented under the transform of its own model.
        Assert.Equal(Model("Rock").transform, Model("Rock").objectGen.transform.parent);
        Assert.NotNull(Model("Rock").objectGen.GetComponent<Obstacle>());
        ItemConfig[] items = Roads[0].GetComponentsInChildren<ItemConfig>();
        Trophy[] trophies = TrophyManager._this.ListTrophy.Where(t => t.SegmentIndex == 0).ToArray();
        // The trophies of segment 0 stand on its item positions, in the same order.
        Assert.Equal(items.Select(i => i.transform.position), trophies.Select(t => t.transform.position));
    }

    [Fact]
    public void AnUnknownTileNameFallsBackToTheFirstEntry()
    {
        Game.Load();

        // An unknown tile name gives the first entry, TileBend.
        GameObject tile = Tile.TileInterface._this.InitPrefab("TileNone", Roads[0].transform);

        Assert.Equal("TileBend", tile.name);
    }

    [Fact]
    public void ASmallScreensLowQualityChoosesTheLodsAndSkipsDecorWithoutCollider()
    {
        // The 800x480 screen is set after Reset and before the scene loads, so the quality setting
        // is picked from it. It comes out as a multiple of 3, and decor without a collider, such
        // as IslandHold, is not generated.
        Player.Reset();
        Player.ScreenWidth = 800;
        Player.ScreenHeight = 480;
        MainScene.Load();
        Game.WaitForLoad();
        Assert.Equal(0, Game.Save.currentQualitySetting % 3);
        Assert.Null(Model("IslandHold").objectGen);
        Assert.Equal(new[] { 0.99f, 0.04f }, Model("Rock").objectGen.GetComponent<LODGroup>().GetLODs().Select(l => l.screenRelativeTransitionHeight));
        // The dropped top level draws no more.
        Assert.Equal(new[] { false, true, true }, Model("Rock").objectGen.GetComponentsInChildren<MeshRenderer>().Select(r => r.enabled));
        Assert.True(Model("Rock").objectGen.GetComponentInChildren<MeshCollider>().enabled);

        // The default 1920x1080 screen: high.
        Game.Load();
        Assert.NotNull(Model("IslandHold").objectGen);
        // On the high setting, tiles get LOD heights 0.4 and 0 and drop their top level as well.
        Transform tile = Roads[0].transform.Find("Path/P0/TileThree");
        Assert.Equal(new[] { 0.4f, 0f }, tile.GetComponent<LODGroup>().GetLODs().Select(l => l.screenRelativeTransitionHeight));
        Assert.Equal(new[] { false, true, true }, tile.GetComponentsInChildren<MeshRenderer>().Select(r => r.enabled));
    }

    [Fact]
    public void MaterialsAreChosenByNameInListOrder()
    {
        Game.Load();
        Game.RoadWhere(Game.WithRock);
        TextureManager textures = TextureManager.Instance;

        Assert.Same(textures.GetMaterialIslandHold(), Model("IslandHold").objectGen.GetComponentInChildren<MeshRenderer>().sharedMaterial);
        Assert.Same(textures.GetMaterialMountain(), Model("Mountain").objectGen.GetComponentInChildren<MeshRenderer>().sharedMaterial);
        Assert.Same(textures.GetMaterialDecor(), Model("Rock").objectGen.GetComponentInChildren<MeshRenderer>().sharedMaterial);
        Assert.Same(textures.GetMaterialPlatform(), Roads[0].transform.Find("Path/P0").GetComponentInChildren<MeshRenderer>().sharedMaterial);
    }

    [Fact]
    public void AnEventRoadShowsTheEventVariantsAndSnow()
    {
        Game.Load();
        // A snow chance of 100 makes the event road always show snow.
        SegmentManager._this._percentSnow = 100;

        SegmentManager._this.StartEventMode(2);
        Transform tree = Model("Tree").objectGen.transform;
        Assert.True(tree.Find("Xmas_Leaf").gameObject.activeSelf);
        Assert.False(tree.Find("Leaf").gameObject.activeSelf);
        Assert.NotNull(Roads[0].transform.Find("Path/P0").GetComponentInChildren<ParticleSystem>());

        // Switching to the jungle map reuses the same tree object and swaps the leaves back.
        SegmentManager._this.LoadSegmentWorldConfig(TextureManager.WorldMap.Jungle_Map, true);
        Assert.Same(tree, Model("Tree").objectGen.transform);
        Assert.False(tree.Find("Xmas_Leaf").gameObject.activeSelf);
        Assert.True(tree.Find("Leaf").gameObject.activeSelf);
    }

    [Fact]
    public void APassedSegmentIsRecycledAndANewOneBuiltAhead()
    {
        Game.Load();
        GameObject first = Roads[0];
        List<Trophy> trophies = TrophyManager._this.ListTrophy.Where(t => t.SegmentIndex == 0).ToList();

        // The runner is placed 6 units past the first segment's End. One frame then recycles it:
        // it is deactivated, its tiles and trophies are switched off, the count stays 5, and the
        // names shift to _1 through _5.
        MainCharacter._this._transform.position = first.transform.Find("End").position + new Vector3(0f, 0f, 6f);
        Player.Frame();

        Assert.False(first.activeSelf);
        Assert.DoesNotContain(first.transform.Find("Path/P0").Cast<Transform>(), tile => tile.gameObject.activeSelf);
        Assert.All(trophies, t => Assert.False(t.gameObject.activeSelf));
        Assert.Equal(5, Roads.Count);
        Assert.EndsWith("_1", Roads[0].name);
        Assert.EndsWith("_5", Roads[4].name);
    }
}
