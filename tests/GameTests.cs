/*
 * Drives the game's Menu, CutScene and Game scenes through text commands passed to Host.Do, then
 * checks which objects are active, what PlayerPrefs, static fields and Time.timeScale hold, and
 * what was printed. Each test first calls Open, which points PlayerPrefs at a new temporary file,
 * resets the time scale, optionally sets the level index and loads a scene; only then are commands
 * run. Do captures console output while its commands run, and Get, On, Enemy and Fill look objects
 * up by name in Engine.objects. Fields such as MenuHandler.levelIndex and
 * PlayerReaction.playerHealth are static and outlive a test, so tests run one after another.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Heyzap;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of JOBS.md, driven through the start's commands, then the rules the jobs rest on.</summary>
public class GameTests
{
    /// <summary>
    /// Runs once before any test, so every scene name passed to Open and LoadScene is already
    /// registered.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>A fresh scene with its own PlayerPrefs; level 0 leaves the level index as it is.</summary>
    static void Open(string scene, int level = 0, params (string key, int value)[] prefs)
    {
        // A new random file per call means no keys from an earlier test, or from an earlier Open
        // in the same test, are seen; the SetInt calls below write into this new file.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // levelIndex is static, so level 0 keeps whatever the last test left; every test that
        // opens Game passes its level explicitly.
        if (level > 0) MenuHandler.levelIndex = level;
        // Earlier tests end with the scale at 0 (win, pause, game over) or 0.5 (death), so it is
        // reset before the scene loads.
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        // Two frames let the scene's start-up work finish before the caller asserts anything.
        Engine.Run(2 * Engine.frame);
    }

    /// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
    static string Do(params string[] commands)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        // Only output printed while these commands run is captured; the finally block restores the
        // console even if a command throws, otherwise later tests would print into a discarded
        // writer.
        Console.SetOut(printed);
        try { foreach (var command in commands) Host.Do(command); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// First throws when no object has the name, so a misspelt name fails the test instead of
    /// yielding null; inactive objects are found too, which is why On reads activeInHierarchy.
    /// </summary>
    static GameObject Get(string name) => Engine.objects.First(g => g.name == name);
    static bool On(string name) => Get(name).activeInHierarchy;
    /// <summary>
    /// Spawned enemies carry Unity's "(Clone)" suffix.
    /// </summary>
    static EnemyHealthHandler Enemy(string kind) => Get(kind + "(Clone)").GetComponent<EnemyHealthHandler>();
    /// <summary>
    /// Only active objects with an EnemyHealthHandler count, in Engine.objects order; tests compare
    /// healths by position, for example Civilian, Stoneman, Superhero at level 3.
    /// </summary>
    static EnemyHealthHandler[] Enemies => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyHealthHandler>()).Where(e => e != null).ToArray();
    static float Fill(string bar) => Get(bar).GetComponent<Image>().fillAmount;
    static Vector3 PlayerAt => Get("Player").transform.position;

    [Fact]
    public void MainMenuAndSettings()
    {
        Open("Menu");
        Do("click Settings", "slide Volume 0.3", "wait 0.1");
        Assert.True(On("Settings Panel"));
        // The volume set in the settings must carry over to Character Selection's audio; Reset
        // then puts Volume back to 1 and Music to 0.5.
        Assert.Equal(0.3f, Get("Main Menu").GetComponent<AudioSource>().volume);
        Do("click Play", "wait 0.1");
        Assert.True(On("Character Selection"));
        Assert.False(On("Main Menu"));
        Assert.Equal(0.3f, Get("Character Selection").GetComponent<AudioSource>().volume);
        Do("slide Music 0.1", "click Reset", "click Cross");
        Assert.Equal(1f, Get("Volume").GetComponent<Slider>().value);
        Assert.Equal(0.5f, Get("Music").GetComponent<Slider>().value);
        Assert.False(On("Settings Panel"));
    }

    [Fact]
    public void ExitAsksThenQuits()
    {
        Open("Menu");
        bool quit = false;
        Action quitting = () => quit = true;
        // The handler records the quit; it is removed in finally so it cannot fire in a later
        // test.
        Application.quitting += quitting;
        try
        {
            // Exit prints a line naming the ad service before showing the confirmation screen.
            Assert.Contains("Chartboost", Do("click Exit"));
            Assert.True(On("Exit Screen"));
            Do("click No");
            Assert.False(On("Exit Screen"));
            Assert.False(quit);
            Do("click Exit", "click Yes");
            Assert.True(quit);
        }
        finally { Application.quitting -= quitting; }
    }

    [Fact]
    public void StoreLinksOpenTheirOwnAddresses()
    {
        Open("Menu");
        // Each click's trimmed output must start with an https opening line, and five distinct
        // lines mean no two buttons share an address.
        var opened = new[] { "Rate Us", "More Apps", "Parking", "Cars", "Goku" }.Select(b => Do("click " + b).Trim()).ToList();
        Assert.All(opened, line => Assert.StartsWith("Opening https://", line));
        Assert.Equal(5, opened.Distinct().Count());
    }

    [Fact]
    public void CarouselWrapsAndHidesNextOnCharactersNotOwned()
    {
        // With two characters owned, Next stays on 1 and 2 and hides on 3 and 4; the carousel
        // wraps 4 to 1 forward and 1 to 4 backward.
        Open("Menu", prefs: ("Cars Unlocked", 2));
        Do("click Play", "click Next Car");
        Assert.True(On("Character 2") && On("Next"));
        Do("click Next Car");
        Assert.True(On("Character 3"));
        Assert.False(On("Next"));
        // Clicking a hidden button prints "no button" and does nothing.
        Assert.Contains("no button", Do("click Next"));
        Do("click Next Car", "click Next Car");
        Assert.True(On("Character 1") && On("Next"));
        Do("click Previous Car");
        Assert.True(On("Character 4"));
        Assert.False(On("Next"));
        Do("click Previous Car", "click Previous Car");
        Assert.True(On("Character 2") && On("Next"));
        // Exactly one of the four characters is shown at a time.
        Assert.Equal(1, Enumerable.Range(1, 4).Count(k => On("Character " + k)));
    }

    [Fact]
    public void BuyingPaysUnlocksAndRefusesWithoutEnoughCash()
    {
        // Character 2 costs 500: 1299 minus 500 leaves 799, which is too little for character 3,
        // so cash and unlocks stay put and the warning hides after about two seconds.
        Open("Menu", prefs: ("Current Cash", 1299));
        Do("click Play", "click Buy 2");
        Assert.Equal(799, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Cars Unlocked"));
        Assert.False(On("Buy 2"));
        Assert.Equal("799", Get("Coins").GetComponent<Text>().text);
        Do("click Buy 3");
        Assert.True(On("Not Enough Cash"));
        Assert.Equal(799, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Cars Unlocked"));
        Do("wait 2.1");
        Assert.False(On("Not Enough Cash"));
    }

    [Fact]
    public void EachCharacterHasItsPriceAndUnlocksNeverGoDown()
    {
        // Character 4 costs 1200 (2500 to 1300), and owning four also hides the Buy buttons of 2
        // and 3.
        Open("Menu", prefs: ("Current Cash", 2500));
        Do("click Play", "click Buy 4");
        Assert.Equal(1300, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(4, PlayerPrefs.GetInt("Cars Unlocked"));
        Assert.False(On("Buy 2") || On("Buy 3"));
        var shop = Get("Character Selection").GetComponent<CharacterSelectionHandler>();
        // Called directly on characters already owned, these still spend the remaining 1300 but
        // leave Cars Unlocked at 4.
        shop.OnBuy(2);
        shop.OnBuy(1);
        Assert.Equal(0, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(4, PlayerPrefs.GetInt("Cars Unlocked"));
    }

    [Fact]
    public void ChosenCharacterGoesOnToTheLevelScreenAndColoursThePlayer()
    {
        Open("Menu", prefs: ("Cars Unlocked", 3));
        // Two Next Car clicks from character 1 land on 3, which is stored in the static
        // characterIndex.
        Do("click Play", "click Next Car", "click Next Car", "click Next");
        Assert.Equal(3, MenuHandler.characterIndex);
        Assert.True(On("Level Selection"));
        Do("click Level Back");
        Assert.False(On("Level Selection"));
        Assert.True(On("Character Selection") && On("Background"));
        Do("click Back");
        Assert.True(On("Main Menu"));
        Assert.False(On("Character Selection"));
        // After the 4.1-second load into Game, the player's first material shows the texture of
        // character 3.
        Do("click Play", "click Next Car", "click Next Car", "click Next", "click LevelNext", "wait 4.1");
        Assert.Equal("Colour 3", Get("Model").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture.name);
    }

    [Fact]
    public void LockedLevelsCannotBeChosen()
    {
        Open("Menu", prefs: ("Levels Unlocked", 3));
        Do("click Play", "click Next");
        // Child 1 of each level button is its lock marker, active only above the unlocked count,
        // here for levels 4 to 10.
        for (int n = 1; n <= 10; n++) Assert.Equal(n > 3, Get("Level " + n).transform.GetChild(1).gameObject.activeSelf);
        // A locked level prints "locked", stays in Menu and never shows Loading.
        Assert.Contains("locked", Do("click Level 4", "wait 1"));
        Assert.Equal("Menu", Engine.scene);
        Assert.False(On("Loading"));
        // Fresh prefs with no "Levels Unlocked" key still leave level 1 open.
        Open("Menu");
        Do("click Play", "click Next");
        Assert.False(Get("Level 1").transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void FirstCutSceneRunsItsPhasesThenLoadsTheLevel()
    {
        Open("Menu");
        // One frame lets the cut scene appear; the later waits add up to 6.9, 7.1, 13.3, 13.6,
        // 16.5 and 20.5 seconds, checking clapping, slow motion with blur, normal speed, Loading
        // and the Game scene in that order.
        Do("click Play", "click Next", "click Level 1", "wait " + Engine.frame);
        Assert.True(On("Cut Scene 1"));
        Do("wait 6.9");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("Injured Girl"));
        Assert.True(On("Rescued Girl"));
        Assert.All(new[] { 1, 2, 3 }, k => Assert.True(Get("Person " + k).GetComponent<Animator>().GetBool("Clap")));
        Do("wait 0.2");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Get("Main Camera").GetComponent<MotionBlur>().enabled);
        Do("wait 6.2");
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 0.3");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get("Main Camera").GetComponent<MotionBlur>().enabled);
        Do("wait 2.9");
        Assert.True(On("Loading"));
        Do("wait 4");
        Assert.Equal("Game", Engine.scene);
        Assert.True(On("Level 1"));
    }

    [Theory]
    [InlineData(2, 8)]
    [InlineData(3, 5)]
    [InlineData(4, 6)]
    [InlineData(5, 8)]
    public void LaterCutScenesShowLoadingOnTime(int level, float seconds)
    {
        Open("Menu", prefs: ("Levels Unlocked", level));
        Do("click Play", "click Next", "click Level " + level, "wait " + Engine.frame);
        Assert.True(On("Cut Scene " + level));
        Do("wait " + (seconds - 0.1f));
        Assert.False(On("Loading"));
        Do("wait 0.2");
        Assert.True(On("Loading"));
    }

    [Fact]
    public void LevelsFromSixLoadTheGameAfterFourSeconds()
    {
        Open("Menu", prefs: ("Levels Unlocked", 10));
        // From level 6 on there is no cut scene: Loading shows at once and Game loads between 3.8
        // and 4.2 seconds.
        Do("click Play", "click Next", "click Level 8");
        Assert.True(On("Loading"));
        Do("wait 3.8");
        Assert.Equal("Menu", Engine.scene);
        Do("wait 0.4");
        Assert.Equal("Game", Engine.scene);
        Assert.True(On("Level 8"));
    }

    [Fact]
    public void SurviveOpensTheArenaWhoseWinPaysWithoutUnlocking()
    {
        Open("Menu", prefs: ("Levels Unlocked", 4));
        // Survive loads the arena with three enemies; killing all of them shows the win after 4.2
        // seconds, pays 100, leaves Levels Unlocked at 4, and Next returns to Menu.
        Do("click Play", "click Next", "click Survive", "wait 4.1");
        Assert.True(On("Survival Arena"));
        Assert.Equal("3", Get("Enemy Count").GetComponent<Text>().text);
        Assert.Equal(3, Enemies.Length);
        foreach (var enemy in Enemies) enemy.ReduceHealth(100);
        Do("wait 4.2");
        Assert.True(On("Level Win"));
        Assert.Equal(100, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
        Do("click Next");
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void LevelNextFromAFreshStartPlaysLevelOne()
    {
        Open("Menu");
        var folder = Directory.CreateTempSubdirectory().FullName;
        // Runs the host as its own process in a new empty folder, so it starts from no saved
        // progress; commands go in through standard input.
        var start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
        using var game = Process.Start(start);
        game.StandardInput.Write("click Play\nclick Next\nclick LevelNext\nwait 4.1\nshow\n");
        // Closing input ends the command list; ReadToEnd then waits until the process closes its
        // output.
        game.StandardInput.Close();
        var screen = game.StandardOutput.ReadToEnd();
        Assert.Contains("scene Game", screen);
        // Carriage returns are removed so the exact "Level 1" line matches under either line
        // ending.
        Assert.Contains("\nLevel 1\n", screen.Replace("\r", ""));
    }

    [Fact]
    public void LevelSetUpShowsItsObjectiveEnemiesAndPlayer()
    {
        // Health is set low before loading to show that opening a level resets it to 100.
        PlayerReaction.playerHealth = 40;
        Open("Game", 3);
        // Only the chosen level's root is active and the arena stays off.
        for (int n = 1; n <= 10; n++) Assert.Equal(n == 3, On("Level " + n));
        Assert.False(On("Survival Arena"));
        Assert.Equal("Level 3: defeat all the enemies", Get("Objective Text").GetComponent<Text>().text);
        Assert.True(On("Enemy Target"));
        Assert.Equal("3", Get("Enemy Count").GetComponent<Text>().text);
        Assert.Equal(100, PlayerReaction.playerHealth);
        // The player stands on the start point to three decimal places.
        Assert.Equal(0, Vector3.Distance(PlayerAt, Get("Start Point").transform.position), 3);
        Assert.Equal(new[] { "Civilian(Clone)", "Stoneman(Clone)", "Superhero(Clone)" }, Enemies.Select(e => e.gameObject.name));
        for (int k = 0; k < 3; k++)
            Assert.True(Vector3.Distance(Enemies[k].transform.position, Engine.objects.First(g => g.name == "Spawn Point " + (k + 1) && g.activeInHierarchy).transform.position) < 0.2f);
        Do("click Objective Next");
        Assert.False(On("Objective"));

        // Level 1 is a rescue level, so no enemy target is shown.
        Open("Game", 1);
        Assert.False(On("Enemy Target"));
        Assert.Equal("Level 1: carry the injured person to the safe point", Get("Objective Text").GetComponent<Text>().text);
    }

    [Fact]
    public void PunchesAndKicksHurtEachKindOnceASecond()
    {
        Open("Game", 2);
        // After three seconds in range, one punch takes 25 from Civilian and Superhero and 20 from
        // Stoneman; a second punch 0.6 seconds later does nothing, yet a kick right after still
        // lands, so each attack has its own one-second wait.
        Do("click Objective Next", "wait 3", "click Punch", "wait 0.1");
        Assert.Equal(new[] { 75f, 80f, 75f }, Enemies.Select(e => e.GetHealth()));
        Do("wait 0.5", "click Punch", "wait 0.1");
        Assert.Equal(new[] { 75f, 80f, 75f }, Enemies.Select(e => e.GetHealth()));
        Do("click Kick", "wait 0.1");
        Assert.Equal(new[] { 50f, 60f, 50f }, Enemies.Select(e => e.GetHealth()));
        Do("wait 1", "click Punch", "wait 0.1");
        Assert.Equal(new[] { 25f, 40f, 25f }, Enemies.Select(e => e.GetHealth()));
    }

    [Fact]
    public void FireballFliesAheadAndIsGoneOnAHitOrAfterSixSeconds()
    {
        Open("Game", 2);
        // Key F fires the same fireball: after one second it is over a unit ahead in +z, and by
        // two seconds it has hit the middle enemy (100 to 75) and is gone.
        Do("click Objective Next", "key F", "wait 1");
        var fireball = Get("Fireball(Clone)");
        Assert.True(fireball.transform.position.z > PlayerAt.z + 1);
        Do("wait 1");
        Assert.DoesNotContain(fireball, Engine.objects);
        Assert.Equal(new[] { 100f, 75f, 100f }, Enemies.Select(e => e.GetHealth()));

        // Facing -z and stopping sends the next fireball backwards, where it hits nothing; it
        // still exists 6.7 seconds after firing and is gone by 7.0.
        Do("move 0 -1", "wait 0.1", "move 0 0", "click Fireball", "wait 1");
        fireball = Get("Fireball(Clone)");
        Assert.True(fireball.transform.position.z < PlayerAt.z - 1);
        Do("wait 5.7");
        Assert.Contains(fireball, Engine.objects);
        Do("wait 0.3");
        Assert.DoesNotContain(fireball, Engine.objects);
    }

    [Fact]
    public void AnEnemyWalksUpAndHitsForFiveAboutEveryThreeAndAHalfSeconds()
    {
        // Killing two enemies leaves the Stoneman as the only attacker.
        Open("Game", 6);
        Enemy("Civilian").ReduceHealth(100);
        Enemy("Superhero").ReduceHealth(100);
        var stoneman = Enemy("Stoneman");
        float health = 100, hitAt = 0;
        var gaps = new System.Collections.Generic.List<float>();
        // Steps frame by frame for 12 seconds; each drop in health must be exactly 5 with the
        // Stoneman within 1.8, and the gaps between hits must fall between 3.2 and 3.7 seconds.
        for (float t = 0; t < 12; t += Engine.frame)
        {
            Do("wait " + Engine.frame);
            if (PlayerReaction.playerHealth == health) continue;
            Assert.Equal(health - 5, PlayerReaction.playerHealth);
            Assert.True(Vector3.Distance(stoneman.transform.position, PlayerAt) <= 1.8f);
            if (hitAt > 0) gaps.Add(t - hitAt);
            health = PlayerReaction.playerHealth;
            hitAt = t;
        }
        Assert.True(gaps.Count >= 2);
        Assert.All(gaps, gap => Assert.InRange(gap, 3.2f, 3.7f));
        // The health bar shows health over 100, for example 85 gives 0.85.
        Assert.Equal(health / 100, Fill("Health Bar"), 3);
    }

    [Fact]
    public void DefeatingAllEnemiesWinsPaysAndUnlocksTheNextLevel()
    {
        Open("Game", 2);
        // Captured before the fight, because Enemies drops dead enemies once they deactivate.
        var enemies = Enemies;
        Do("click Objective Next", "wait 3");
        // Capped at 100 rounds so a fight that never ends fails instead of hanging.
        for (int i = 0; i < 100 && LevelMasterHandler.targetEnemies > 0; i++) Do("click Punch", "click Kick", "wait 0.1");
        Assert.Equal("0", Get("Enemy Count").GetComponent<Text>().text);
        // Dead enemies are removed and hidden on the minimap before the win, which shows between
        // 3.7 and 4.1 seconds, freezes time, pays 100 and unlocks level 3.
        Do("wait 3.7");
        Assert.False(On("Level Win"));
        Assert.All(enemies, e => Assert.DoesNotContain(e.gameObject, Engine.objects));
        Assert.All(enemies, e => Assert.True(e.GetComponent<bl_MiniMapItem>().hidden));
        Do("wait 0.4");
        Assert.True(On("Level Win"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("Levels Unlocked"));
    }

    [Fact]
    public void EveryWinPaysButUnlocksNeverGoDownAndLevelTenUnlocksNone()
    {
        Open("Game", 10, ("Levels Unlocked", 10));
        var master = Get("GameController").GetComponent<LevelMasterHandler>();
        // Called directly: each call pays 100 (200 after two), the count never drops from 10 when
        // replaying level 4, and level 10 leaves a count of 9 unchanged.
        master.LevelUnlocker();
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        MenuHandler.levelIndex = 4;
        master.LevelUnlocker();
        Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.Equal(200, PlayerPrefs.GetInt("Current Cash"));
        PlayerPrefs.SetInt("Levels Unlocked", 9);
        MenuHandler.levelIndex = 10;
        master.LevelUnlocker();
        Assert.Equal(9, PlayerPrefs.GetInt("Levels Unlocked"));
    }

    [Fact]
    public void RescuingThePersonAndReachingTheSafePointWins()
    {
        Open("Game", 1);
        // Walking forward for 2.5 seconds picks up the injured person and reveals the safe point;
        // two more seconds reach it and win, paying 100 and unlocking level 2.
        Do("click Objective Next", "move 0 1", "wait 2.5");
        Assert.True(On("Person On Back") && On("Safe Point"));
        Assert.False(On("Injured Person"));
        Assert.True(Get("Injured Person").GetComponent<bl_MiniMapItem>().hidden);
        Assert.False(On("Level Win"));
        Do("wait 2");
        Assert.True(On("Level Win"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels Unlocked"));

        Open("Game", 5);
        // At level 5, moving right near a car shows the Car Button and moving back hides it.
        Do("click Objective Next", "move 1 0", "wait 2");
        Assert.True(On("Car Button"));
        Do("move -1 0", "wait 1.5");
        Assert.False(On("Car Button"));
    }

    [Fact]
    public void SpeedModeRunsFasterWithBlurUntilStopped()
    {
        Open("Game", 2);
        // In speed mode the player passes x = 8 within half a second; Stop Speed restores
        // extraMoveSpeed to 2 and removes the blur effects.
        Do("click Objective Next", "click Speed", "move 1 0", "wait 0.5");
        Assert.True(PlayerAt.x > 8);
        Assert.True(Get("Main Camera").GetComponent<MotionBlur>().enabled && On("Blur Particles") && On("Stop Speed"));
        Assert.False(On("Speed"));
        Do("click Stop Speed");
        Assert.Equal(2, Get("Player").GetComponent<vThirdPersonMotor>().extraMoveSpeed);
        Assert.False(Get("Main Camera").GetComponent<MotionBlur>().enabled || On("Blur Particles") || On("Stop Speed"));
        Assert.True(On("Speed"));
    }

    [Fact]
    public void SpeedModeDrainsTheEnergyBarWhileRunningAndEndsWhenEmpty()
    {
        Open("Game", 2);
        // Energy stays full while standing still and drains only while moving: about 0.7 after 3.3
        // seconds, then empty after nine more, which also ends the blur.
        Do("click Objective Next", "click Speed", "wait 3");
        Assert.Equal(1, Fill("Energy Bar"));
        Do("move 1 0", "wait 3.3");
        Assert.InRange(Fill("Energy Bar"), 0.65f, 0.75f);
        Do("move 0 0", "wait 3");
        Assert.InRange(Fill("Energy Bar"), 0.55f, 0.75f);
        Do("move 1 0", "wait 9");
        Assert.Equal(0, Fill("Energy Bar"));
        Assert.False(Get("Main Camera").GetComponent<MotionBlur>().enabled || On("Blur Particles"));
    }

    [Fact]
    public void LowHealthOffersAnAdThatHealsOnlyWhenOneIsLoaded()
    {
        Open("Game", 1);
        // Fetching first leaves an ad loaded, so Watch Ad heals 30 (5 to 35) and hides the prompt;
        // the next case skips the fetch, so health stays 5 and No Ad shows for about three
        // seconds.
        HZIncentivizedAd.Fetch();
        PlayerReaction.playerHealth = 5;
        Do("wait 0.1");
        Assert.True(On("Low Health"));
        Do("click Watch Ad");
        Assert.Equal(35, PlayerReaction.playerHealth);
        Assert.False(On("Low Health"));

        Open("Game", 1);
        PlayerReaction.playerHealth = 5;
        Do("wait 0.1", "click Watch Ad");
        Assert.Equal(5, PlayerReaction.playerHealth);
        Assert.True(On("No Ad"));
        Do("wait 3.1");
        Assert.False(On("No Ad"));

        Open("Game", 1);
        PlayerReaction.playerHealth = 5;
        Do("wait 0.1", "click Close");
        Assert.False(On("Low Health"));
    }

    [Fact]
    public void DeathFallsInSlowMotionThenShowsGameOver()
    {
        Open("Game", 1);
        // Zero health starts slow motion at 0.5 with the Dead flag; Game Over appears between 5.9
        // and 6.3 seconds and freezes time.
        PlayerReaction.playerHealth = 0;
        Do("wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Get("Player").GetComponent<Animator>().GetBool("Dead"));
        Do("wait 5.8");
        Assert.False(On("Game Over"));
        Do("wait 0.4");
        Assert.True(On("Game Over"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesPlayAndSetsTheVolume()
    {
        Open("Game", 2);
        Do("click Objective Next", "click Pause");
        // Positions are taken after pausing; five seconds later enemies have not moved and the
        // player has taken no damage.
        var enemiesAt = Enemies.Select(e => e.transform.position).ToArray();
        Do("wait 5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("Pause Menu"));
        Assert.Equal(100, PlayerReaction.playerHealth);
        Assert.Equal(enemiesAt, Enemies.Select(e => e.transform.position));
        // The pause menu's volume slider drives the Main Camera's audio.
        Do("slide Volume 0.25", "wait 0.1");
        Assert.Equal(0.25f, Get("Main Camera").GetComponent<AudioSource>().volume);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("Pause Menu"));
    }

    [Fact]
    public void AfterALevelRestartMainMenuAndNextGoWhereTheySay()
    {
        Open("Game", 3);
        // Restart reloads the same level at normal speed with its objective shown again.
        Do("click Objective Next", "click Pause", "click Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(On("Level 3") && On("Objective"));
        Do("click Pause", "click Main Menu");
        Assert.Equal("Menu", Engine.scene);
        // After a win, Next from level 4 plays cut scene 5, from level 5 loads level 6 directly,
        // and from level 10 returns to the main menu.
        foreach (var (level, scene, shown) in new[] { (4, "CutScene", "Cut Scene 5"), (5, "Game", "Level 6"), (10, "Menu", "Main Menu") })
        {
            Open("Game", level);
            // Turning on the win screen directly makes its Next button clickable without playing
            // the level.
            Get("Level Win").SetActive(true);
            Do("click Next", "wait 0.1");
            Assert.Equal(scene, Engine.scene);
            Assert.True(On(shown));
        }
    }
}
