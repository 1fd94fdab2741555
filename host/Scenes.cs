// The scenes the editor would hold, built in code and registered by index: 0 menu, 1 level,
// 2 tutorial.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set anew by each World call; Template parents its copies here, under an inactive holder.
    /// </summary>
    static Transform prefabs;

    public static void Register()
    {
        Engine.AddScene(0, "menu", Menu);
        Engine.AddScene(1, "level", Level);
        Engine.AddScene(2, "tutorial", Tutorial);
    }

    /// <summary>
    /// The position is local to the parent, so children sit relative to it; with no parent the
    /// object is at the root, and the tag is only set when given.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// offsetY moves the collider up from the pivot; by default the collider is solid.
    /// </summary>
    static GameObject Box(GameObject go, float width, float height, bool trigger = false, float offsetY = 0)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
        return go;
    }

    static void Sprite(GameObject go, string path = null)
    {
        SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();
        // The first sprite loaded from that path is used; with no path the renderer has no sprite.
        if (path != null) spriteRenderer.sprite = Resources.LoadAll<Sprite>(path)[0];
    }

    static AudioClip Sound(string name) { return Resources.Load<AudioClip>("sounds/" + name); }

    /// <summary>Templates live under an inactive holder, as prefabs outside the scene.</summary>
    static GameObject Template(string name, string tag, float y, float width, float height)
    {
        // Every template is a trigger except rails, which stay solid because the board's grind and
        // ground count come from collision callbacks that triggers do not send.
        GameObject go = Box(Make(name, 0, y, prefabs, tag), width, height, tag != "rail");
        Sprite(go);
        return go;
    }

    /// <summary>A segment that ScreenEnd copies ahead when it passes its spawn trigger and removes past its destroy trigger.</summary>
    static GameObject Segment(string suffix, Transform parent, float y, string tag)
    {
        // Tags are built from the suffix, so "ground" gives "spawn_trigger_ground" and
        // "destroy_trigger_ground", with the spawn trigger 6 units behind the segment, the destroy
        // trigger 9 ahead and the spawn location 20 ahead.
        GameObject segment = Make(suffix, 0, y, parent, tag);
        Box(Make("spawn_trigger_" + suffix, -6, 0, segment.transform, "spawn_trigger_" + suffix), 0.2f, 1, true);
        Make("spawn_location_" + suffix, 20, 0, segment.transform);
        Box(Make("destroy_trigger_" + suffix, 9, 0, segment.transform, "destroy_trigger_" + suffix), 0.2f, 1, true);
        return segment;
    }

    static GameObject Enemy(string tag)
    {
        // Enemies are built far off at (-1000, 1000) at the root, tagged with their own name.
        GameObject enemy = Box(Make(tag, -1000, 1000, null, tag), 0.8f, 0.8f);
        enemy.AddComponent<Animator>();
        Sprite(enemy);
        enemy.AddComponent<General_enemy_behaviour>();
        return enemy;
    }

    static void Menu()
    {
        GameObject fps = Make("FPSCounter", 0, 0);
        fps.AddComponent<FPSCounter>();
        GameObject camera = Make("Main Camera", 0, 0, null, "MainCamera");
        camera.AddComponent<Camera>();
        // The menu camera gets the same frame counter that was built just above.
        camera.AddComponent<main_menu_camera_behaviour>().FPSCounter = fps.GetComponent<FPSCounter>();
        Make("UseExample", 0, 0).AddComponent<UseExample>().clip = Sound("example_1");
    }

    /// <summary>What the level and the tutorial share: the run, the player on its board, the ground and the cameras.</summary>
    static Transform World()
    {
        prefabs = Make("prefabs", 0, 0).transform;
        // Deactivating the holder keeps every template and particle object under it inactive.
        prefabs.gameObject.SetActive(false);
        GameObject gameplay = Make("2 - gameplay", 0, 0);
        foreach (string layer in new[] { "1 - clouds", "3 - background_buildings", "4 - front_buildings", "5 - game_obstacles", "6 - foreground" })
            Make(layer, 0, 0);
        // The ground's 20 by 1 collider centred at -0.5 puts its top at 0, where the board rests:
        // the board at 0.1 with height 0.2 spans 0 to 0.2.
        Box(Segment("ground", gameplay.transform, -0.5f, "ground"), 20, 1);
        Segment("backBuildings", GameObject.Find("3 - background_buildings").transform, 3, null);
        Segment("frontBuildings", GameObject.Find("4 - front_buildings").transform, 2.5f, null);
        Make("UI", 0, 0).AddComponent<ScoreManager>();
        GameObject fps = Make("FPSCounter", 0, 0);
        fps.AddComponent<FPSCounter>();

        GameObject container = Make("camera_container", 2.5f, 0);
        GameObject camera = Make("Main Camera", 0, 2, container.transform, "MainCamera");
        camera.AddComponent<Camera>();
        GameObject screenEnd = Box(Make("ScreenEnd", -9, 0, container.transform), 0.5f, 40, true);
        // The wide trigger gets a body with no gravity, so it can take part in trigger contacts
        // while riding with the container.
        screenEnd.AddComponent<Rigidbody2D>().gravityScale = 0;

        // The collider offset of 0.7 with height 1.6 spans 0.2 to 1.8 from a pivot at 0.3, so the
        // player's feet sit on the board's top at 0.2.
        GameObject jimbo = Box(Make("Jimbo", 0, 0.3f, gameplay.transform, "player"), 0.6f, 1.6f, false, 0.7f);
        Make("bloodEmitter", 0, 0.2f, jimbo.transform);
        jimbo.AddComponent<Rigidbody2D>();
        jimbo.AddComponent<Animator>();
        Sprite(jimbo, "player/jimbo0");
        jimbo.AddComponent<Blinker>();
        Player_behaviour player = jimbo.AddComponent<Player_behaviour>();
        GameObject board = Box(Make("board", 0, 0.1f, gameplay.transform, "player_board"), 1, 0.2f);
        board.AddComponent<Rigidbody2D>();
        board.AddComponent<Animator>();
        Sprite(board);
        board.AddComponent<Board_behaviour>();

        player.bloodParticles = Make("blood", 0, 0, prefabs);
        player.bloodParticles.AddComponent<ParticleSystem>();
        player.dustParticles = Make("dust", 0, 0, prefabs);
        player.dustParticles.AddComponent<ParticleSystem>();
        player.deadSound = Sound("dead");
        player.ollieSound = Sound("ollie");
        player.kickflipSound = Sound("kickflip");
        player.platformSound = Sound("platform");
        player.railSound = Sound("rail");
        player.hitSound = Sound("hit");

        // InteractGameObject.Start finds this object by the name "LevelManager", so the name must
        // not change; its fields are filled here, in the same build, before any Start runs.
        LevelManager levelManager = Make("LevelManager", 0, 0).AddComponent<LevelManager>();
        levelManager.player = player;
        levelManager.fpsCounter = fps.GetComponent<FPSCounter>();
        levelManager.mainCamera = camera;
        levelManager.gameplayLayer = gameplay;
        levelManager.levelMusic = Sound("music");
        camera.AddComponent<camera_behaviour>();
        screenEnd.AddComponent<ScreenEnd>();
        container.AddComponent<camera_container_behaviour>();
        // Spawners in the level and the tutorial are parented to this container, so they keep
        // their place ahead of the camera.
        return container.transform;
    }

    static void Level()
    {
        Transform container = World();
        Enemy("enemy_jock");
        Enemy("enemy_britney");
        // A solid rail tagged "rail", 6 wide at x 14, so the board landing on it from the air
        // starts a grind.
        Box(Make("rail", 14, 0.6f, GameObject.Find("5 - game_obstacles").transform, "rail"), 6, 0.2f);

        // The shoe is a trigger, so PowerupShoe.OnTriggerEnter2D runs when the player touches it;
        // its particles sit at the same point but at the root.
        GameObject shoe = Box(Make("shoe", 60, 1, GameObject.Find("5 - game_obstacles").transform, "pickup_item"), 0.5f, 0.5f, true);
        Sprite(shoe);
        GameObject particles = Make("shoe_particles", 60, 1);
        particles.AddComponent<ParticleSystem>();
        shoe.AddComponent<PowerupShoe>().particles = particles;

        Make("enemy_spawner", 12, 0.4f, container).AddComponent<enemy_spawner>();
        GameObject cloud = Box(Make("cloud", -1000, 1000, null, "cloud"), 2, 1, true);
        Sprite(cloud);
        Make("clouds_spawner", 12, 5, container).AddComponent<clouds_spawner>();
        tree_spawner trees = Make("tree_spawner", 12, 1.5f, container).AddComponent<tree_spawner>();
        // The spawner's array sets the count; each slot gets its own inactive template, tree0,
        // tree1 and so on.
        for (int i = 0; i < trees.subSprites.Length; i++)
            trees.subSprites[i] = Template("tree" + i, "tree", 1.5f, 1, 3);
        foreground_spawner items = Make("foreground_spawner", 12, -0.5f, container).AddComponent<foreground_spawner>();
        for (int i = 0; i < items.subSprites.Length; i++)
            items.subSprites[i] = Template("item" + i, "foreground_item", -0.5f, 1, 1);
    }

    static TutorialButton Prompt(string name, Transform canvas)
    {
        // Each prompt sits 82 units up in the canvas.
        GameObject prompt = Make(name, 0, 82, canvas);
        prompt.AddComponent<Animator>();
        return prompt.AddComponent<TutorialButton>();
    }

    static void Tutorial()
    {
        Transform container = World();
        Enemy("enemy_britney");
        enemy_tutorial_spawner spawner = Make("enemy_tutorial_spawner", 12, 0.4f, container).AddComponent<enemy_tutorial_spawner>();
        tutorial_railSpawner rails = Make("tutorial_railSpawner", 12, 0.6f, container).AddComponent<tutorial_railSpawner>();
        for (int i = 0; i < rails.subSprites.Length; i++)
            rails.subSprites[i] = Template("rail" + i, "rail", 0.6f, 6 + i, 0.2f);

        Transform canvas = Make("Canvas", 0, 0).transform;
        TutorialButton aButton = Prompt("aButton", canvas), bButton = Prompt("bButton", canvas);
        Text missionText = Make("missionText", 0, 0, canvas).AddComponent<Text>();
        GameObject[] panels = { Make("panelPlayerBars", 0, 0, canvas), Make("scoreBars", 0, 0, canvas), Make("scoreCountPanel", 0, 0, canvas) };
        // These panels start hidden and are handed to the KillEnemy step.
        foreach (GameObject panel in panels) panel.SetActive(false);

        GameObject freeSkate = Make("freeSkateContainer", 12, 0, container);
        freeSkate.AddComponent<FreeSkaterContainer>();
        // The free-skate container and its skater spawner start inactive and are handed to the
        // FreeSkate step.
        freeSkate.SetActive(false);
        skaterTutorial_spawner skaters = Make("skaterTutorial_spawner", 0, 0, freeSkate.transform).AddComponent<skaterTutorial_spawner>();
        skaters.skaterAmount = 3;
        skaters.possibleSkaters = new[] { Template("skater0", "skater", 0.8f, 0.6f, 1.6f), Template("skater1", "skater", 0.8f, 0.6f, 1.6f) };

        // World has already built the LevelManager, so this lookup finds it.
        LevelManager levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        Player_behaviour player = levelManager.Player;
        GameObject manager = Make("TutorialManager", 0, 0);
        // The order gives each step its number, DoOllie 0 to TutorialEnd 7, and the casts below
        // rely on DoGrind at 3, KillEnemy at 4 and FreeSkate at 6.
        System.Type[] types = { typeof(DoOllie), typeof(DoHighOllie), typeof(DoKickflip), typeof(DoGrind), typeof(KillEnemy), typeof(DoSpecial), typeof(FreeSkate), typeof(TutorialEnd) };
        var steps = new TutorialStepAbstract[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            // Each step lives on its own child of the manager, because TutorialStepAbstract.Start
            // reads the TutorialManager from its parent.
            steps[i] = (TutorialStepAbstract)Make(types[i].Name, 0, 0, manager.transform).AddComponent(types[i]);
            steps[i].step = i;
            steps[i].player = player;
            steps[i].aButton = aButton;
            steps[i].bButton = bButton;
            steps[i].spawner = spawner;
            steps[i].missionText = missionText;
        }
        ((DoGrind)steps[3]).railSpawner = rails;
        ((KillEnemy)steps[4]).panelPlayerBars = panels[0];
        ((KillEnemy)steps[4]).scoreBars = panels[1];
        ((KillEnemy)steps[4]).scoreCountPanel = panels[2];
        ((FreeSkate)steps[6]).freeSkateContainer = freeSkate;
        ((FreeSkate)steps[6]).obstaclesLayer = GameObject.Find("5 - game_obstacles");
        manager.AddComponent<TutorialManager>().levelManager = levelManager;
    }
}
