// The scene files' part: builds the menu (scene 0) and a stage (scenes 2 and up, named like "1-1")
// as the editor would load them: the objects inactive, the components added, the Inspector fields
// set, then all activated at once. The "GameMaster" object is built once and kept.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Program.Main sets SceneManager.build to this method, which is called with a scene index and
    /// returns that scene's name. GameMaster is built only when no object of that name is found, so
    /// after the first load the kept one is reused. Index 0 gives the menu, and every other index
    /// goes to BuildStage.
    /// </summary>
    public static string Build(int index)
    {
        if (GameObject.Find("GameMaster") == null)
        {
            BuildGameMaster();
        }
        if (index == 0)
        {
            BuildMenu();
            return "Menu";
        }
        BuildStage(index);
        return StageName(index);
    }

    // Eight stages a world: scene 2 is "1-1", scene 10 is "2-1".
    public static string StageName(int index) => ((index - 2) / 8 + 1) + "-" + ((index - 2) % 8 + 1);

    /// <summary>
    /// Parents first and then sets the position, so x and y are world coordinates, not offsets from
    /// the parent. A null parent leaves the object at the root.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The new object, not the component, gets the name and the active flag. It stands at the
    /// origin.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, 0f, 0f, active).AddComponent<T>();
    }

    /// <summary>
    /// Returns the collider, so callers chain .gameObject to tag the same object or add to it.
    /// </summary>
    public static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// Built inactive, so every component and field is set before it wakes. GameMaster.Awake
    /// fetches the AudioSource with GetComponent, so that AudioSource must be on this same object.
    /// The three songs make 0 to 2 the valid values of songToPlay.
    /// </summary>
    static void BuildGameMaster()
    {
        GameObject gm = new GameObject("GameMaster");
        gm.SetActive(false);
        gm.AddComponent<AudioSource>();
        gm.AddComponent<GameMaster>().songs = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        AdMaster ads = gm.AddComponent<AdMaster>();
        ads.rewRate = 120f;
        ads.rewMenuRate = 300f;
        Purchaser purchaser = gm.AddComponent<Purchaser>();
        purchaser.coins1Amount = 1000;
        purchaser.coins2Amount = 3000;
        purchaser.coins3Amount = 8000;
        gm.AddComponent<LevelScores>();
        gm.SetActive(true);
    }

    /// <summary>
    /// The whole canvas stays inactive until the last line, so MainMenu and the StageButtons wake
    /// with every reference already set.
    /// </summary>
    static void BuildMenu()
    {
        GameObject canvas = new GameObject("Menu");
        canvas.SetActive(false);
        GameObject m = Obj("MainMenu", canvas);
        m.AddComponent<Animator>();
        m.AddComponent<AudioSource>();
        MainMenu menu = m.AddComponent<MainMenu>();
        menu.waitDelay = 0.5f;
        menu.adDebug = Add<Text>("ad", canvas);
        menu.coinText = Add<Text>("coins", canvas);
        menu.skies = Add<Animator>("skies", canvas);
        menu.wardrobeWin = Add<Animator>("wardrobe", canvas);
        menu.coinshopWin = Add<Animator>("coin shop", canvas);
        menu.backButton = Obj("back", canvas);
        menu.lockedCol = new Color(0.3f, 0.3f, 0.3f, 1f);
        menu.unlockedCol = new Color(1f, 1f, 1f, 1f);
        menu.rewVidButton = Obj("reward video", canvas);
        // bonusCoins starts hidden, and bonusText is its child, so showing the panel also shows
        // the text.
        menu.bonusCoins = Obj("bonus coins", canvas, active: false);
        menu.bonusText = Add<Text>("bonus", menu.bonusCoins);
        menu.chaching = new AudioClip();
        menu.errorsound = new AudioClip();
        menu.buttonsound = new AudioClip();
        menu.apUwButton = Obj("unlock all worlds", canvas);
        menu.apRaButton = Obj("remove ads", canvas);

        menu.w2Price = 500;
        menu.w3Price = 1000;
        menu.w4Price = 1500;
        menu.w5Price = 2000;
        menu.wXPrice = 3000;
        // Each call writes one world's four references straight into MainMenu's fields through its
        // out parameters.
        World(canvas, "w2", out menu.w2button, out menu.w2unlockButton, out menu.w2PriceText, out menu.w2darkener);
        World(canvas, "w3", out menu.w3button, out menu.w3unlockButton, out menu.w3PriceText, out menu.w3darkener);
        World(canvas, "w4", out menu.w4button, out menu.w4unlockButton, out menu.w4PriceText, out menu.w4darkener);
        World(canvas, "w5", out menu.w5button, out menu.w5unlockButton, out menu.w5PriceText, out menu.w5darkener);
        World(canvas, "wX", out menu.wXbutton, out menu.wXunlockButton, out menu.wXPriceText, out menu.wXdarkener);
        // Every world from w2 to wX gets an unlock dialog. Only w2 to w5 get a stars object, at
        // indices 0 to 3, and index 4 of worldStarsText is world 1's count, which sits on the
        // canvas with no stars object.
        string[] worlds = { "w2", "w3", "w4", "w5", "wX" };
        menu.worldStars = new GameObject[4];
        menu.worldStarsText = new Text[5];
        menu.worldunlockDialogs = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.worldunlockDialogs[i] = Obj(worlds[i] + " unlock dialog", canvas, active: false);
            if (i < 4)
            {
                menu.worldStars[i] = Obj(worlds[i] + " stars", canvas);
                menu.worldStarsText[i] = Add<Text>(worlds[i] + " stars", menu.worldStars[i]);
            }
        }
        menu.worldStarsText[4] = Add<Text>("w1 stars", canvas);

        // Worlds 1 to 5, eight stages each: scenes 2 to 41.
        menu.stagebtns = new StageButton[40];
        // Button i shows scene i + 2. For example, i = 9 gives scene 11: (11 - 2) / 8 + 1 = 2 and
        // (11 - 2) % 8 + 1 = 2, so "2-2".
        for (int i = 0; i < 40; i++)
        {
            menu.stagebtns[i] = Add<StageButton>("stage " + StageName(i + 2), canvas);
            // StageButton.Awake reads "stage" + stageNr from PlayerPrefs, so stageNr must be set
            // before the canvas is activated.
            menu.stagebtns[i].stageNr = i + 2;
        }
        canvas.SetActive(true);
    }

    /// <summary>
    /// The unlock button and the darkener are children of the world's button, and the price Text is
    /// under the unlock button, so hiding the unlock button hides the price too.
    /// </summary>
    static void World(GameObject canvas, string name, out Image button, out GameObject unlockButton, out Text priceText, out GameObject darkener)
    {
        button = Add<Image>(name, canvas);
        unlockButton = Obj(name + " unlock", button.gameObject);
        priceText = Add<Text>(name + " price", unlockButton);
        darkener = Obj(name + " darkener", button.gameObject);
    }

    /// <summary>
    /// Built under an inactive "Level" root that is activated last. The player comes first because
    /// BuildHud needs its PlayerHealth and FireBall needs its PlayerControl.
    /// </summary>
    static void BuildStage(int index)
    {
        GameObject level = new GameObject("Level");
        level.SetActive(false);

        GameObject player = Player(level, 0f, 0f);
        BuildHud(level, index, player.GetComponent<PlayerHealth>());

        // The collider is 600 wide and centred at x 200, so it spans x -100 to 300. That covers
        // the platform's run from -10 to -5 and the checkpoint marker at 200.
        GameObject ground = Obj("Ground", level, 200f, -1f);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, 600f, 1f);
        Box(Obj("Wall", level, 20f, 0f), 1f, 4f).gameObject.tag = "Wall";

        // CameraFollow sets its position to player + offset every Update, so the camera sits 2
        // above the player and 10 back along z.
        Add<CameraFollow>("Main Camera", level).offset = new Vector3(0f, 2f, -10f);

        LangDisplay lang = Add<LangDisplay>("Language", level);
        // Index 1 is "Deutsch", which matches GameMaster.langID, set to 1 for a German system and
        // 0 otherwise.
        lang.lang = new[] { "English", "Deutsch" };
        lang.texti = Add<Text>("language", lang.gameObject);

        // Fixed pieces: a checkpoint at x 0, an instable block under the player's start, a heart
        // at 3, a platform between -10 and -5, the enemy at 12 and a fireball at 1.
        Lantern(level, 0f);
        Block(level, 0f, -1f);
        Heart(level, 3f);
        Platform(level, -10f, -5f);
        Enemy(level, 12f);
        FireBall(level, player.GetComponent<PlayerControl>(), 1f);
        BuildLevelPieces(level, 0f, 200f);
        level.SetActive(true);
    }

    /// <summary>
    /// The "Player" tag is what CameraFollow, BlockTrigger and WeakPointScript look for. With two
    /// hats and two costumes, PlayerCostumes shows the one whose index equals the saved choice, and
    /// any value other than 0 or 1 hides both.
    /// </summary>
    public static GameObject Player(GameObject level, float x, float y)
    {
        GameObject player = Obj("Player", level, x, y);
        player.tag = "Player";
        Box(player, 1f, 1f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerControl>();
        player.AddComponent<PlayerHealth>();
        PlayerCostumes costumes = player.AddComponent<PlayerCostumes>();
        costumes.hats = new[] { Obj("hat 0", player, x, y), Obj("hat 1", player, x, y) };
        costumes.costumes = new[] { Obj("costume 0", player, x, y), Obj("costume 1", player, x, y) };
        return player;
    }

    public static Checkpoint Lantern(GameObject level, float x)
    {
        GameObject lantern = Obj("Checkpoint", level, x, 0f);
        Box(lantern, 1f, 2f);
        lantern.AddComponent<Animator>();
        lantern.AddComponent<AudioSource>();
        return lantern.AddComponent<Checkpoint>();
    }

    /// <summary>
    /// The block carries two boxes, 1 by 1 and 1.1 by 1.1, kept as boxi and boxo. Its trigger child
    /// sits at y + 0.55, just over the block's top edge at y + 0.5, and is 0.9 wide.
    /// </summary>
    public static InstableBlock Block(GameObject level, float x, float y)
    {
        GameObject block = Obj("Instable Block", level, x, y);
        block.AddComponent<Animator>();
        block.AddComponent<Rigidbody2D>().isKinematic = true;
        InstableBlock instable = block.AddComponent<InstableBlock>();
        instable.boxi = Box(block, 1f, 1f);
        instable.boxo = Box(block, 1.1f, 1.1f);
        instable.fallTime = 0.5f;
        instable.spawnTime = 2f;
        GameObject top = Obj("Block Trigger", block, x, y + 0.55f);
        Box(top, 0.9f, 0.2f);
        instable.triggi = top.AddComponent<BlockTrigger>();
        return instable;
    }

    public static HeartScript Heart(GameObject level, float x)
    {
        GameObject heart = Obj("Heart", level, x, 0f);
        heart.AddComponent<SpriteRenderer>();
        heart.AddComponent<CircleCollider2D>();
        heart.AddComponent<Animator>();
        heart.AddComponent<Rigidbody2D>();
        heart.AddComponent<AudioSource>();
        HeartScript script = heart.AddComponent<HeartScript>();
        // The sprite child starts inactive, apart from the heart's own SpriteRenderer.
        script.heartsprite = Obj("Heart Sprite", heart, x, 0f, false);
        return script;
    }

    /// <summary>
    /// The platform starts at point1. Both points are children of level, not of the platform, so
    /// they stay put while it moves.
    /// </summary>
    public static MovingPlatform Platform(GameObject level, float x1, float x2)
    {
        GameObject platform = Obj("Moving Platform", level, x1, -1f);
        Box(platform, 2f, 0.5f);
        MovingPlatform moving = platform.AddComponent<MovingPlatform>();
        moving.point1 = Obj("Point 1", level, x1, -1f).transform;
        moving.point2 = Obj("Point 2", level, x2, -1f).transform;
        moving.tmpSpeed = 2f;
        return moving;
    }

    /// <summary>
    /// The sensors are children placed in world space, so they move with the enemy. The ground
    /// sensor is 0.6 below its centre, the wall and edge sensors are 0.6 to its left, and the edge
    /// sensor is also 1 down.
    /// </summary>
    public static LordHelmi Enemy(GameObject level, float x)
    {
        GameObject enemy = Obj("Lord Helmi", level, x, 0f);
        Box(enemy, 1f, 1f);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        EnemyWalker walker = enemy.AddComponent<EnemyWalker>();
        walker.walkSpeed = 2f;
        walker.useEdgeDetection = true;
        walker.groundSensor = Obj("Ground Sensor", enemy, x, -0.6f).transform;
        walker.wallSensor = Obj("Wall Sensor", enemy, x - 0.6f, 0f).transform;
        walker.edgeSensor = Obj("Edge Sensor", enemy, x - 0.6f, -1f).transform;
        LordHelmi helmi = enemy.AddComponent<LordHelmi>();
        // The weak point is a 0.8 by 0.3 box 0.6 above the enemy, tagged "WeakPoint". Its
        // WeakPointScript flags hits by a FireBall or by the player, and LordHelmi reads those
        // flags through wp.
        helmi.wpObj = Obj("Weak Point", enemy, x, 0.6f);
        helmi.wpObj.tag = "WeakPoint";
        Box(helmi.wpObj, 0.8f, 0.3f);
        helmi.wp = helmi.wpObj.AddComponent<WeakPointScript>();

        return helmi;
    }

    public static FireBall FireBall(GameObject level, PlayerControl control, float x)
    {
        GameObject ball = Obj("FireBall", level, x, 0f);
        Box(ball, 0.5f, 0.5f);
        ball.AddComponent<AudioSource>();
        FireBall fire = ball.AddComponent<FireBall>();
        // playerfaceing is the PlayerControl of the player built in this stage, and origin records
        // the start point (x, 0, 0).
        fire.playerfaceing = control;
        fire.origin = new Vector3(x, 0f, 0f);
        fire.spriti = Add<SpriteRenderer>("Sprite", ball);
        fire.trail = Add<ParticleSystem>("Trail", ball);
        fire.explosion = Add<ParticleSystem>("Explosion", ball);
        fire.s_fireOut = new AudioClip();
        fire.s_fireHit = new AudioClip();

        return fire;
    }

    /// <summary>
    /// beRandomWorld is true from scene 42, the first index after stages 2 to 41. noLevelSkip also
    /// holds on each world's eighth stage: scene 9 gives (9 - 2) % 8 = 7, which is "1-8". worldNo
    /// for scene 10 is 8 / 8 + 1 = 2.
    /// </summary>
    static void BuildHud(GameObject level, int index, PlayerHealth health)
    {
        GameObject ui = Obj("HUD", level);
        ui.AddComponent<AudioSource>();
        HUDScript hud = ui.AddComponent<HUDScript>();
        hud.beRandomWorld = index >= 42;
        hud.worldName = "Mixed Lands";
        hud.noLevelSkip = hud.beRandomWorld || (index - 2) % 8 == 7;
        hud.worldNo = (index - 2) / 8 + 1;
        hud.songNr = 2;
        hud.pHP = health;
        hud.chaching = new AudioClip();
        hud.buttonsound = new AudioClip();
        hud.enCol = new Color(1f, 1f, 1f, 1f);
        hud.disCol = new Color(0.3f, 0.3f, 0.3f, 0.5f);
        hud.wardrobeWin = Add<Animator>("wardrobe", ui);
        hud.coinshopWin = Add<Animator>("coin shop", ui);
        hud.coinshopIcon = Obj("coin shop icon", ui);
        hud.hudOverlay = Obj("overlay", ui);
        hud.textHealth = Add<Text>("health", hud.hudOverlay);
        hud.textCoins = Add<Text>("coins", hud.hudOverlay);
        hud.textAmmo = Add<Text>("ammo", hud.hudOverlay);
        hud.stageText = Add<Text>("stage", hud.hudOverlay);
        hud.heart1 = Add<Animator>("heart 1", hud.hudOverlay);
        hud.heart2 = Add<Animator>("heart 2", hud.hudOverlay);
        hud.heart3 = Add<Animator>("heart 3", hud.hudOverlay);
        hud.star1 = Add<Animator>("star 1", hud.hudOverlay);
        hud.star2 = Add<Animator>("star 2", hud.hudOverlay);
        hud.star3 = Add<Animator>("star 3", hud.hudOverlay);
        hud.controlButtons = Obj("controls", ui);
        hud.stageSkipButton = Obj("stage skip", hud.controlButtons);
        hud.skipButtonImage = hud.stageSkipButton.AddComponent<Image>();
        hud.rewardCoinButton = Obj("reward coins", hud.controlButtons);
        // The pause, game over, stage clear, loading and bonus screens start hidden. Each of the
        // first three has its own "no ads" child.
        hud.pausScreen = Obj("pause screen", ui, active: false);
        hud.noAdPaus = Obj("no ads", hud.pausScreen);
        hud.goScreen = Obj("game over screen", ui, active: false);
        hud.noAdGame = Obj("no ads", hud.goScreen);
        hud.scScreen = Obj("stage clear screen", ui, active: false);
        hud.noAdClear = Obj("no ads", hud.scScreen);
        // The three clear-screen stars are inactive objects that hold an AudioSource.
        hud.scStar1 = Add<AudioSource>("star 1", hud.scScreen, false).gameObject;
        hud.scStar2 = Add<AudioSource>("star 2", hud.scScreen, false).gameObject;
        hud.scStar3 = Add<AudioSource>("star 3", hud.scScreen, false).gameObject;
        hud.loadingsc = Obj("loading", ui, active: false);
        hud.bonusCoins = Obj("bonus coins", ui, active: false);
        hud.bonusText = Add<Text>("bonus", hud.bonusCoins);
        hud.subPen = Obj("sub pen", ui);
    }

    // The generated level: a first piece at startX, a pool of four pieces (one stays free for
    // the last piece to draw) and the goal, with pools of coins and blocks, and a checkpoint
    // marker at checkpointX.
    public static LevelGenerator BuildLevelPieces(GameObject level, float startX, float checkpointX)
    {
        // The four pool pieces and the goal stay inactive in themselves. Only Piece 0, built after
        // the pools, is switched on, so it is the one live piece when the level root activates.
        FloorManager floor = Add<FloorManager>("Floor Manager", level);
        floor.nextFloor = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            floor.nextFloor[i] = Piece(level, "Piece " + (i + 1), floor, false, false).gameObject;
        }
        floor.goalBlock = Piece(level, "Goal", floor, true, false).gameObject;
        // Pools of 12 coins and 6 blocks, all hidden until a LevelGenerator places them.
        floor.conCoins = new GameObject[12];
        for (int i = 0; i < floor.conCoins.Length; i++)
        {
            floor.conCoins[i] = Obj("Coin " + i, level, active: false);
        }
        floor.conBlocks = new GameObject[6];
        for (int i = 0; i < floor.conBlocks.Length; i++)
        {
            floor.conBlocks[i] = Obj("Block " + i, level, active: false);
        }
        // The marker stands at checkpointX, which is 200 in a stage, with a 1 by 1 box and
        // CheckpointHere.
        Box(Obj("Checkpoint Here", level, checkpointX, 0f), 1f, 1f).gameObject.AddComponent<CheckpointHere>();
        LevelGenerator first = Piece(level, "Piece 0", floor, false, false);
        // Piece builds at x 0, so the first piece is moved to startX.
        first.transform.position = new Vector3(startX, 0f, 0f);
        first.gameObject.SetActive(true);
        return first;
    }

    /// <summary>
    /// Every piece is tagged "cpSpawn", has a 1 by 1 box, and has a LevelGenerator linked to the
    /// shared FloorManager.
    /// </summary>
    static LevelGenerator Piece(GameObject level, string name, FloorManager floor, bool goal, bool active)
    {
        GameObject piece = Obj(name, level, active: false);
        piece.tag = "cpSpawn";
        Box(piece, 1f, 1f);
        LevelGenerator gen = piece.AddComponent<LevelGenerator>();
        gen.floori = floor;
        gen.beGoal = goal;
        // spawnHere is a child at x 100, so it stays 100 ahead of wherever the piece is later
        // placed.
        gen.spawnHere = Obj("Spawn Here", piece, 100f, 0f).transform;
        gen.geoOne = new[] { Obj("Geo 1a", piece, active: false), Obj("Geo 1b", piece, active: false) };
        gen.geoTwo = new[] { Obj("Geo 2", piece, active: false) };
        gen.geoCheckPoint = new[] { Obj("Geo Checkpoint", piece, active: false) };
        // Each spawn point is a child of one geometry variant, so it is active only while that
        // variant is shown. There are four coin spawns and three block spawns, and geoTwo has no
        // block spawn.
        gen.coinSpawns = new[] { Obj("Coin Spawn", gen.geoOne[0], 10f, 2f).transform, Obj("Coin Spawn", gen.geoOne[1], 20f, 2f).transform, Obj("Coin Spawn", gen.geoTwo[0], 50f, 2f).transform, Obj("Coin Spawn", gen.geoCheckPoint[0], 30f, 2f).transform };
        gen.blockSpawns = new[] { Obj("Block Spawn", gen.geoOne[0], 40f, 1f).transform, Obj("Block Spawn", gen.geoOne[1], 60f, 1f).transform, Obj("Block Spawn", gen.geoCheckPoint[0], 70f, 1f).transform };
        // The piece's own active flag is applied only after all its children and fields are set.
        piece.SetActive(active);
        return gen;
    }
}
