/*
 * Builds the whole game scene in code and returns its root. Load makes three groups under the root
 * (Managers, World and Canvas) and fills them through the helpers Child, Panel and Add<T>. It
 * wires the new components to each other and to loaded Resources assets by assigning their fields
 * directly. Every object is made while the root is inactive, so each field a script reads on
 * waking is already set when the final SetActive(true) wakes them all.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code as Unity would load it: one object per scene-level component under
/// one inactive root, the main camera, the prefab references and the children the scripts index,
/// then the root is activated so every Awake, Start and Update runs as in the game.
/// </summary>
public static class MainScene
{
    public static GameObject Load()
    {
        GameObject root = new GameObject("MainScene");
        // Components added under an inactive object get no Awake or OnEnable until it becomes
        // active, so the field assignments below all land before any script wakes.
        root.SetActive(false);
        Transform managers = Child(root.transform, "Managers").transform;
        // Design data first: other components read it from their own Awake.
        Add<GameDesign>(managers);
        Add<GameDesignParam>(managers);
        Add<PromotionConfig>(managers);
        Add<SaveGame>(managers);
        Add<QualityManager>(managers);
        Add<Pine.Unity.IAPPurchasing>(managers);
        Add<AdsManagerController>(managers);
        Add<GoogleService>(managers);
        Add<FBController>(managers);
        Add<SocialController>(managers);
        Add<LocalFriendList>(managers);
        Add<Firebase_Auth>(managers);
        Add<Firebase_Data>(managers);
        Add<Firebase_Storage>(managers);
        Add<RattingAnalytics>(managers);
        Add<SoundBackGroundManager>(managers);
        Add<CharacterSoundPlay>(managers);
        Add<SRDebugger.SRDebuggerInit>(managers);

        Transform world = Child(root.transform, "World").transform;
        // The camera has its own child, named "Main Camera", carrying both the Camera and the
        // CameraControl script.
        GameObject camera = Child(world, "Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();
        Add<TextureManager>(world);
        Add<RoadPoolManager>(world);
        // The TileInterface prefab is copied under World, and the SegmentManager gets that copy,
        // not the asset; under the inactive root, the copy also waits to wake.
        Add<SegmentManager>(world)._tileInterface = Object.Instantiate(Resources.Load<Tile.TileInterface>("Road/TileInterface"), world);
        HighJumpHintPool hints = Add<HighJumpHintPool>(world);
        // Two empty Hint children are made under the hint pool, which indexes its children.
        Child(hints.transform, "Hint");
        Child(hints.transform, "Hint");
        CloudConfig cloudConfig = Add<CloudConfig>(world);
        // The cloud list holds the two new children in this order: Mars first, then Jungle.
        cloudConfig._listCloud = new[] { Child(cloudConfig.transform, "Cloud_Mars_Map"), Child(cloudConfig.transform, "Cloud_Jungle_Map") };
        Add<SunFollow>(world);
        MainCharacter runner = Add<MainCharacter>(world);
        // The coin magnet's box reaches ahead of the runner and is off until a magnet starts.
        runner._coinMagnet = Add<CoinMagnet>(runner.transform);
        // The magnet sits on its own child of the runner. Child keeps no world position, so that
        // child is at the runner's local origin.
        runner._coinMagnet._boxCollider = runner._coinMagnet.gameObject.AddComponent<BoxCollider>();
        runner._coinMagnet._boxCollider.center = new Vector3(0f, 1f, 4f);
        // With centre (0, 1, 4) and size (10, 6, 14), the box spans x from -5 to 5, y from -2 to 4
        // and z from -3 to 11 in the magnet's local space.
        runner._coinMagnet._boxCollider.size = new Vector3(10f, 6f, 14f);
        runner._coinMagnet._boxCollider.enabled = false;
        TutorialControl tutorial = Add<TutorialControl>(world);
        Add<TouchControl>(world);
        CoinPool coins = Add<CoinPool>(world);
        Child(coins.transform, "Coin");
        Child(coins.transform, "Coin");
        Add<CoinHitCharacter>(world);
        TrophyManager trophies = Add<TrophyManager>(world);
        // The trophy prefabs are only referenced from Resources, not instantiated; each Items/
        // asset fills one field.
        trophies._starItem = Resources.Load<Trophy>("Items/Star");
        trophies._coinMagnetItem = Resources.Load<Trophy>("Items/CoinMagnet");
        trophies._chestItem = Resources.Load<Trophy>("Items/Chest");
        trophies._shardItem = Resources.Load<Trophy>("Items/Shard");
        // Each particle pool's first child is slot 0 and the model of the other slots.
        ParticalCloudSmokeManager clouds = Add<ParticalCloudSmokeManager>(world);
        // Add returns the component on a new child, so each pool's model is that child, named
        // after its type.
        clouds._model = Add<ParticalCloudSmoke>(clouds.transform);
        ParticalFootManager feet = Add<ParticalFootManager>(world);
        feet._model = Add<ParticalFoot>(feet.transform);
        ParticalFollowChar14 follow = Add<ParticalFollowChar14>(world);
        follow._model = Add<ParticalFollow>(follow.transform);
        Add<HudCharacter3dModel>(world);
        Add<EffectTeleport>(world);
        Add<RelicHudObject>(world);

        Transform canvas = Child(root.transform, "Canvas").transform;
        Add<LoadingControl>(canvas).gameObject.AddComponent<CanvasGroup>();
        Add<LoadingMini>(canvas).gameObject.AddComponent<CanvasGroup>();
        GameObject hud = Child(canvas, "HudController");
        hud.AddComponent<CanvasScaler>();
        HudController controller = hud.AddComponent<HudController>();
        // Adding a RectTransform to the new child replaces its plain Transform and keeps its
        // parent, so the logo is laid out as UI.
        controller._logoSky = Child(hud.transform, "_logoSky").AddComponent<RectTransform>();
        controller._logoSky.gameObject.AddComponent<Image>();
        // The panels and buttons that slide and fade carry a CanvasGroup.
        controller._bottomHud = Panel(hud.transform, "_bottomHud");
        controller._midHud = Panel(hud.transform, "_midHud");
        controller._mainLeftHud = Panel(hud.transform, "_mainLeftHud");
        controller._mainRightHud = Panel(hud.transform, "_mainRightHud");
        controller._rectTopLeft = Panel(hud.transform, "_rectTopLeft");
        controller._rectTopRight = Panel(hud.transform, "_rectTopRight");
        controller._rectTopCenter = Panel(hud.transform, "_rectTopCenter");
        // Panel builds each button object, so it carries a CanvasGroup and a RectTransform besides
        // the Button.
        controller._btTimeShift = Panel(hud.transform, "_btTimeShift").gameObject.AddComponent<Button>();
        controller._btActiveCoin = Panel(hud.transform, "_btActiveCoin").gameObject.AddComponent<Button>();
        // The in-run buttons and the slow-motion hint show only during a run.
        controller._btTimeShift.gameObject.SetActive(false);
        controller._btActiveCoin.gameObject.SetActive(false);
        controller._parTimeShift = Child(hud.transform, "_parTimeShift");
        controller._parTimeShift.SetActive(false);
        // The 3-2-1 countdown panel shows only while it counts.
        controller.ReadyEffectPannel = Panel(hud.transform, "ReadyEffectPannel");
        controller.ReadyEffectPannel.gameObject.SetActive(false);
        controller.ReadyEffectText = Panel(hud.transform, "ReadyEffectText").gameObject.AddComponent<Text>();
        // The HUD prefabs are loaded only as asset references; Load instantiates none of them.
        controller.prefabDialog = Resources.Load<Dialog>("Hud/Dialog");
        controller.prefabHUDCharacterShop = Resources.Load<HudCharacterShop>("Hud/CharacterShop");
        controller.prefabHUDUpgrade = Resources.Load<HudUpgrade>("Hud/Upgrade");
        controller.prefabHUDShop = Resources.Load<HudShopNew>("Hud/Shop");
        controller.prefabHUDDailyInfo = Resources.Load<DailyRewardView>("Hud/DailyInfo");
        controller.prefabHUDChallenge = Resources.Load<HudChallenges>("Hud/Challenge");
        controller.prefabHUDGameService = Resources.Load<HudGameService>("Hud/GameService");
        controller.prefabHUDWeeklyEvent = Resources.Load<HudWeeklyEven>("Hud/WeeklyEvent");
        controller.prefabHUDDailyRewardCollect = Resources.Load<HudDailyRewardCollect>("Hud/DailyRewardCollect");
        controller.prefabHUDWeeklySaveOff = Resources.Load<HudWeeklySaveOff>("Hud/WeeklySaveOff");
        controller.prefabHUDSetting = Resources.Load<HudSettingNew>("Hud/Setting");
        controller.prefabHUDOpenReward = Resources.Load<HudOpenReward>("Hud/OpenReward");
        Add<HudManager>(canvas);
        Add<HudMainMenu>(canvas);
        Add<MainTopHud>(canvas);
        HudQuestInGame quest = Add<HudQuestInGame>(canvas);
        quest._questHudManger = Add<QuestHudManager>(quest.transform);
        // There are three quest lines, matching the three quests of a group and the three entries
        // of the save's quest progress; each line gets its CanvasGroup as it is made.
        quest._questHudManger.listQuestHud = new QuestHud[3];
        for (int i = 0; i < 3; i++)
        {
            quest._questHudManger.listQuestHud[i] = Add<QuestHud>(quest._questHudManger.transform);
            quest._questHudManger.listQuestHud[i].canvasGroup = quest._questHudManger.listQuestHud[i].gameObject.AddComponent<CanvasGroup>();
        }
        // The tutorial's hints: steering, then jumping.
        AnimHint hint = Resources.Load<AnimHint>("Hud/TutorialHint");
        // Each hint is a separate copy of the same prefab, parented straight to the Canvas.
        tutorial._listHint = new[] { Object.Instantiate(hint, canvas), Object.Instantiate(hint, canvas) };
        Add<EffectInstantGame>(canvas);
        Add<CrossPromotionPopup>(canvas);
        Add<HudRelicUnlockProcess>(canvas);

        // Last, as the scene's own script order has it: the game controller starts loading once
        // everything above has woken.
        GameManagerConrol game = Add<GameManagerConrol>(managers);
        game._debugLog = true;
        game._specialEventConfig = Resources.Load<ReskinSpecialEventParams>("Data/ReskinSpecialEvent");
        // This one activation wakes every component made above, which is when scripts such as
        // SaveGame and MainTopHud set their static instances.
        root.SetActive(true);
        return root;
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false for worldPositionStays puts the new object at the parent's origin, with no
        // rotation and unit scale.
        child.transform.SetParent(parent, false);
        return child;
    }

    static RectTransform Panel(Transform parent, string name)
    {
        GameObject panel = Child(parent, name);
        panel.AddComponent<CanvasGroup>();
        // Returns the RectTransform, so callers can store it or add more components to its object.
        return panel.AddComponent<RectTransform>();
    }

    static T Add<T>(Transform parent) where T : Component
    {
        // The child is named after the type, so Add<SaveGame> makes an object called SaveGame;
        // each call makes a new child, even for a type already added.
        return Child(parent, typeof(T).Name).AddComponent<T>();
    }
}
