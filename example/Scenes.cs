// The game's three scenes, built in code as the editor would have laid them out: the objects, the
// components with the values set on them, and each button bound to its handler. Art and sound are blank
// placeholders; sizes are chosen so that a punch or kick reaches an enemy standing at its attack distance.
using System;
using System.Globalization;
using System.Linq;
using FluffyUnderware.Curvy.Controllers;
using Invector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    public static void Register()
    {
        // Invariant culture makes numbers print and parse with a point whatever the machine's
        // settings, which the "0.##" output and the float.Parse of typed values in Host rely on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each key here is a name LoadScene can switch to; Engine.Load looks the builder up by it.
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("CutScene", CutScene);
        SceneManager.Register("Game", Game);
    }

    /// <summary>
    /// Scene builders run while the engine is building, so SetActive here only records the flag;
    /// after the build, active roots and their active children get Awake and OnEnable.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool on = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var made = new GameObject(name) { tag = tag };
        // A null parent leaves the object at the root, where its local position is its world
        // position.
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, 0, z);
        made.SetActive(on);
        return made;
    }

    /// <summary>
    /// With no handler the button still counts for Host's click, but the click calls nothing unless
    /// a listener is added later.
    /// </summary>
    static GameObject Button(string name, GameObject parent, UnityAction onClick, bool on = true)
    {
        var button = Make(name, parent, on);
        if (onClick != null) button.AddComponent<Button>().onClick.AddListener(onClick);
        else button.AddComponent<Button>();
        return button;
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    static GameObject Slider(string name, GameObject parent, float value)
    {
        var slider = Make(name, parent);
        slider.AddComponent<Slider>().value = value;
        return slider;
    }

    /// <summary>
    /// The engine treats every collider as a sphere of this radius, and two touch when their
    /// centres are closer than the sum of their radii.
    /// </summary>
    static GameObject Area(string name, GameObject parent, float radius, bool on = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var made = Make(name, parent, on, tag, x, z);
        made.AddComponent<SphereCollider>().radius = radius;
        return made;
    }

    static GameObject Camera()
    {
        var cam = Make("Main Camera", tag: "MainCamera");
        cam.AddComponent<AudioSource>();
        return cam;
    }

    static void Menu()
    {
        Camera();
        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<MenuHandler>();
        menu.mainMenu = Make("Main Menu", canvas, tag: "MainMenu");
        menu.mainMenu.AddComponent<AudioSource>();
        // The foreach variable is fresh on each pass, so each lambda sends its own button's name.
        foreach (var name in new[] { "Play", "Settings", "Exit", "Rate Us", "More Apps", "Parking", "Cars", "Goku" })
            Button(name, menu.mainMenu, () => menu.OnButton(name));

        menu.settings = Make("Settings Panel", canvas, false);
        menu.volumeSlider = Slider("Volume", menu.settings, 1);
        menu.musicSlider = Slider("Music", menu.settings, 0.5f);
        menu.exitScreen = Make("Exit Screen", canvas, false);
        // Each pair puts a button on its panel; the settings and exit panels start hidden.
        foreach (var (name, panel) in new[] { ("Cross", menu.settings), ("Reset", menu.settings), ("Yes", menu.exitScreen), ("No", menu.exitScreen) })
            Button(name, panel, () => menu.OnButton(name));

        menu.characterScreen = Make("Character Selection", canvas, false);
        menu.characterScreen.AddComponent<AudioSource>();
        var characters = menu.characterScreen.AddComponent<CharacterSelectionHandler>();
        // One Background object, held by both handlers.
        characters.bg = menu.chBG = Make("Background", menu.characterScreen);
        characters.weapons = new GameObject[4];
        characters.carsButtons = new GameObject[4];
        // Price per car by index; car 1 costs 0.
        var prices = new[] { 0, 500, 800, 1200 };
        for (int i = 0; i < 4; i++)
        {
            // Copied on each pass, because otherwise the lambdas would share i and all see 4 after
            // the loop.
            int id = i;
            characters.weapons[i] = Make("Character " + (i + 1), menu.characterScreen);
            var car = characters.carsButtons[i] = Make("Car " + (i + 1), menu.characterScreen);
            // Lock, Price and the Buy button start shown only for cars 2 to 4 (id > 0).
            Make("Lock", car, id > 0);
            Label("Price", car, prices[i].ToString()).SetActive(id > 0);
            Button("Buy " + (i + 1), car, () => characters.OnBuy(id), id > 0);
        }
        foreach (var name in new[] { "Next Car", "Previous Car", "Next", "Back" })
        {
            var button = Button(name, menu.characterScreen, () => characters.OnButton(name));
            if (name == "Next") characters.nextButton = button;
        }
        characters.notEnoughCash = Make("Not Enough Cash", menu.characterScreen, false);
        characters.notEnoughCash.AddComponent<NotEnoughCashHandler>();
        characters.coins = Label("Coins", menu.characterScreen, "0");

        // One Level Selection panel, shared by the menu and character handlers; the same holds for
        // Loading below.
        menu.levelScreen = characters.levelScreen = Make("Level Selection", canvas, false);
        var levels = menu.levelScreen.AddComponent<LevelSelectionHandler>();
        levels.levels = new GameObject[10];
        for (int n = 1; n <= 10; n++)
        {
            int number = n;
            // number is copied for the same reason as id above, so level n's button passes n.
            levels.levels[n - 1] = Button("Level " + n, menu.levelScreen, () => menu.OnLevelButton(number));
            Label("Number", levels.levels[n - 1], n.ToString());
            // An active Lock child makes Host refuse the click: once the screen shows, "click
            // Level 2" prints that it is locked, while Level 1 has no active lock.
            Make("Lock", levels.levels[n - 1], n > 1);
        }
        foreach (var name in new[] { "Survive", "Level Back", "LevelNext" })
            Button(name, menu.levelScreen, () => menu.OnButton(name));

        menu.loading = characters.loadingScreen = Make("Loading", canvas, false);
        menu.loading.AddComponent<LoadingHandler>();
        // The character screen gets the same Main Menu object as the menu handler.
        characters.mainMenu = menu.mainMenu;
    }

    static void CutScene()
    {
        var cam = Camera();
        // Disabled behaviours get no Start or Update from the engine until they are enabled.
        cam.AddComponent<MotionBlur>().enabled = false;
        var loading = Make("Loading", on: false);
        loading.AddComponent<LoadingHandler>();
        // Five cut scenes, each hidden and each with its own AudioSource; the activator at the end
        // holds all five.
        var cutScenes = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            cutScenes[i] = Make("Cut Scene " + (i + 1), on: false);
            cutScenes[i].AddComponent<AudioSource>();
        }

        var first = cutScenes[0].AddComponent<CutSceneHandler>();
        first.loading = loading;
        first.cam = cam;
        // Flash starts hidden at z -20 under the first cut scene, with Hero and a hidden Rescued
        // Girl inside it.
        first.flash = Make("Flash", cutScenes[0], false, z: -20);
        Make("Hero", first.flash);
        Make("Rescued Girl", first.flash, false);
        // Its end is left at the origin, so once Flash is active the controller carries it 20
        // units over the default 5 s and then calls OnFlashEnd.
        var run = first.flash.AddComponent<SplineController>();
        run.OnEndReached.AddListener(first.OnFlashEnd);
        first.injuredGirl = Make("Injured Girl", cutScenes[0]);
        first.people = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // People stand at x = 3i - 3, that is -3, 0 and 3, all at z 5.
            first.people[i] = Make("Person " + (i + 1), cutScenes[0], x: 3 * i - 3, z: 5);
            first.people[i].AddComponent<Animator>();
        }

        cutScenes[1].AddComponent<Cutscene2Handler>().loading = loading;
        cutScenes[2].AddComponent<CutScene3Handler>().loading = loading;
        cutScenes[3].AddComponent<Cutscene4Handler>().loading = loading;
        var fifth = cutScenes[4].AddComponent<Cutscene5Handler>();
        fifth.loading = loading;
        // Flight goes from z -30 to the origin in 6 s, at 5 units a second, then calls
        // EndSplineReached.
        var flight = Make("Flight", cutScenes[4], z: -30).AddComponent<SplineController>();
        flight.duration = 6;
        flight.OnEndReached.AddListener(fifth.EndSplineReached);

        Make("Cutscene Activator").AddComponent<CutsceneActivator>().cutScenes = cutScenes;
    }

    static void Game()
    {
        var cam = Camera();
        cam.AddComponent<MotionBlur>().enabled = false;
        cam.AddComponent<v3rdPersonCamera>().enabled = false;
        var controller = Make("GameController", tag: "GameController");
        var master = controller.AddComponent<LevelMasterHandler>();
        var misc = controller.AddComponent<MiscHandler>();

        var canvas = Make("Canvas");
        var controls = canvas.AddComponent<PlayerControls>();
        var inGame = canvas.AddComponent<InGameMenuHandler>();
        controls.cam = cam;
        misc.objectiveScreen = master.objective = Make("Objective", canvas, false);
        master.text = Label("Objective Text", master.objective, "");
        Button("Objective Next", master.objective, misc.OnObjectiveNext);
        master.enemyTarget = Make("Enemy Target", canvas, false);
        // Enemy Count sits inside the hidden Enemy Target panel and is handed to each fight
        // level's handler below.
        var enemyCount = Label("Enemy Count", master.enemyTarget, "");
        misc.healthBar = Make("Health Bar", canvas);
        misc.healthBar.AddComponent<Image>();
        controls.blurBar = Make("Energy Bar", canvas);
        controls.blurBar.AddComponent<Image>();
        Button("Punch", canvas, controls.Punch);
        Button("Kick", canvas, controls.Kick);
        Button("Fireball", canvas, controls.FireBall);
        // Speed is one object held as both flashSpeedYes and blurButton; Stop Speed starts hidden.
        controls.flashSpeedYes = controls.blurButton = Button("Speed", canvas, controls.BlurMode);
        controls.flashSpeedNo = Button("Stop Speed", canvas, controls.BlurStop, false);
        // Host's move finds this object by the name Joystick and writes the same component that
        // the player's motor reads.
        controls.joystickThumb = Make("Joystick", canvas);
        var joystick = controls.joystickThumb.AddComponent<InvectorJoystick>();

        inGame.pauseMenu = Make("Pause Menu", canvas, false);
        inGame.volume = Slider("Volume", inGame.pauseMenu, 1);
        // One Level Win panel, shared by every level's finish and handler.
        var levelWin = Make("Level Win", canvas, false);
        misc.gameOver = Make("Game Over", canvas, false);
        Button("Pause", canvas, () => inGame.OnButton("Pause"));
        // Restart and Main Menu appear on three panels and send the same name whichever is
        // clicked; Host's click takes the first active one.
        foreach (var (name, panel) in new[] { ("Resume", inGame.pauseMenu), ("Restart", inGame.pauseMenu), ("Main Menu", inGame.pauseMenu),
            ("Next", levelWin), ("Restart", levelWin), ("Main Menu", levelWin), ("Restart", misc.gameOver), ("Main Menu", misc.gameOver) })
            Button(name, panel, () => inGame.OnButton(name));
        misc.lowHealthAd = Make("Low Health", canvas, false);
        Button("Watch Ad", misc.lowHealthAd, misc.OnWatchAd);
        Button("Close", misc.lowHealthAd, misc.OnCross);
        misc.noAd = Make("No Ad", canvas, false);
        misc.noAd.AddComponent<NoAdHandler>();
        // It has no listener and starts hidden; level 5's car gets it as its button.
        var carButton = Button("Car Button", canvas, null, false);

        // Player has no parent, so its children (hit areas, spawn point) move and turn with it.
        var player = Make("Player", tag: "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<PlayerReaction>();
        player.AddComponent<vThirdPersonMotor>().joystick = joystick;
        player.AddComponent<FlashColorSelector>().flashColor = new[] { 1, 2, 3, 4 }.Select(n => new Texture { name = "Colour " + n }).ToArray();
        Make("Model", player).AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material() };
        // Each hit area is named after its tag and has radius 2.5 at the player's centre; against
        // an enemy capsule's default 0.5, they touch under 3 units.
        foreach (var tag in new[] { "Hand1", "Hand2", "FootHurtPoint" }) Area(tag, player, 2.5f, tag: tag);
        Make("Blur Particles", player, tag: "BlurPatricle");
        controls.fireBallPosition = Make("Fireball Spawn Point", player, tag: "FireballSpawnPoint", z: 1);
        controls.energyBody = Make("Energy Body", player, false);
        var onBack = Make("Person On Back", player, false);

        // Templates sit under an inactive holder, so they get no messages and no contacts; a copy
        // made from one has no parent and is active if the template is.
        var prefabs = Make("Prefabs", on: false);
        // Fireball is a 0.5 sphere tagged RangeBlast with a Rigidbody; its speed is 10.
        controls.fireBall = Area("Fireball", prefabs, 0.5f, tag: "RangeBlast");
        controls.fireBall.AddComponent<Rigidbody>();
        controls.fireBall.AddComponent<ThrowAttackHandler>().speed = 10;
        var enemies = new[]
        {
            Enemy<CivilianReaction>("Civilian", prefabs, (detection, enemy, hand) => { var d = detection.AddComponent<PlayerDetectionCivilian>(); d.enemy = enemy; d.hurtCollider = hand; }),
            Enemy<StonemanReaction>("Stoneman", prefabs, (detection, enemy, hand) => { var d = detection.AddComponent<PlayerDetectionStoneman>(); d.enemy = enemy; d.hurtCollider = hand; }),
            Enemy<SuperHeroReaction>("Superhero", prefabs, (detection, enemy, hand) => { var d = detection.AddComponent<PlayerDetectionSuperhero>(); d.enemy = enemy; d.hurtCollider = hand; }),
        };

        // Ten levels and, after them, the survival arena. Levels 1 and 5 are rescues; level 5 has a car.
        master.levels = new GameObject[11];
        // Index n - 1 holds level n; index 10 is the survival arena.
        master.levelObjectives = new string[11];
        for (int n = 1; n <= 11; n++)
        {
            var level = master.levels[n - 1] = Make(n == 11 ? "Survival Arena" : "Level " + n, on: false);
            // The Start Point lies two units behind the level's origin.
            var start = Make("Start Point", level, z: -2);
            // Rescue levels get no LevelHandler and no enemies; continue skips the fight set-up
            // for them.
            if (n == 1 || n == 5)
            {
                master.levelObjectives[n - 1] = "Level " + n + ": carry the injured person to the safe point";
                var assign = level.AddComponent<LevelStartPositionAssign>();
                assign.flash = player;
                assign.position = start;
                // Safe Point starts hidden at z 20, ten units past the person at z 10.
                var safePoint = Area("Safe Point", level, 1, false, z: 20);
                var finish = safePoint.AddComponent<Level1Finish>();
                finish.levelWin = levelWin;
                finish.rescueOnBack = onBack;
                var person = Area("Injured Person", level, 1, z: 10);
                var rescue = person.AddComponent<RescuePersonHandler>();
                rescue.onBackPerson = onBack;
                rescue.safePoint = safePoint;
                person.AddComponent<bl_MiniMapItem>();
                // Only level 5 gets a car area, radius 2 at x 10.
                if (n == 5) Area("Car", level, 2, x: 10).AddComponent<SwitchToCar>().button = carButton;
                continue;
            }
            // The arena is n = 11; levels 2-4 and 6-10 get the fight text.
            master.levelObjectives[n - 1] = n == 11 ? "Survival: defeat every enemy in the arena" : "Level " + n + ": defeat all the enemies";
            var handler = level.AddComponent<LevelHandler>();
            handler.player = player;
            handler.playerPosition = start.transform;
            handler.enemyCount = enemyCount;
            handler.levelWin = levelWin;
            handler.enemies = enemies;
            // Each fight level has three spawn points: (-4, 6), (0, 8) and (4, 6).
            handler.spawnPoints = new[] { Make("Spawn Point 1", level, x: -4, z: 6), Make("Spawn Point 2", level, z: 8), Make("Spawn Point 3", level, x: 4, z: 6) };
            // The target is the number of enemy kinds, 3.
            handler.target = enemies.Length;
        }
    }

    /// <summary>
    /// The reaction type needs a parameterless constructor because AddComponent creates it with
    /// new.
    /// </summary>
    static GameObject Enemy<TReaction>(string name, GameObject prefabs, Action<GameObject, GameObject, GameObject> detect) where TReaction : Component, new()
    {
        var enemy = Make(name, prefabs, tag: "Enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<EnemyHealthHandler>();
        enemy.AddComponent<TReaction>();
        enemy.AddComponent<bl_MiniMapItem>();
        // Hand starts hidden with radius 2.2; against the player's 0.5 capsule it reaches 2.7
        // units, shorter than the player's 3.
        var hand = Area("Hand", enemy, 2.2f, false, "EnemyHand");
        // detect adds the kind's own detection script to the 10-radius area and points it at this
        // enemy and its hand.
        detect(Area("Detection", enemy, 10), enemy, hand);
        return enemy;
    }
}
