/*
 * Each test drives the game through text commands passed to Host.Do (click, press, release, key,
 * wait, send) and checks the results in three places: the console transcript, PlayerPrefs, and
 * live objects such as the active scene, Game.instance and named objects in Engine.objects. Before
 * every test the constructor resets saved progress, volume and the quit flag, captures console
 * output, and starts the host at the main menu. Tests are independent, so each one replays the
 * whole path from Play to the state it checks.
 */
using System;
using System.IO;
using System.Linq;
using Ixvavo.MobileTPS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Button = UnityEngine.UI.Button;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's scenes as a player would, from the main menu with no saved progress.
public class GameTests
{
    /// <summary>
    /// Gathers everything the host prints during one test. Said returns the whole transcript so
    /// far, so the checks use Contains or EndsWith rather than equality.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Console.SetOut
    /// comes before Host.Start so that anything printed at startup is captured too.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1f;
        Engine.quit = false;
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>
    /// Runs the commands one after another, in the order given.
    /// </summary>
    static void Do(params string[] commands) => Array.ForEach(commands, Host.Do);
    /// <summary>
    /// First throws if no object has this name, and returns the earliest match when several do.
    /// </summary>
    static GameObject Get(string name) => Engine.objects.First(g => g.name == name);
    string Said => output.ToString();
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Reads Game.instance on every access, so after a scene reload it gives the new instance. The
    /// restart test relies on this when it compares instances with NotSame.
    /// </summary>
    static Game Level => Game.instance;
    static GameObject[] Zombies => GameObject.FindGameObjectsWithTag("Enemy");

    [Fact]
    public void PlaySavesTheGunAndOpensLevelSelection()
    {
        Do("click Play");
        // The button sound and the rewarded-ad line must appear next to each other, in this order.
        Assert.Contains("sound ButtonSound\nad rewarded video 0\n", Said);
        Assert.Equal(2, PlayerPrefs.GetInt("GunIndex"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void RateAndMoreOpenTheStorePages()
    {
        Do("click Rate", "click More");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.craft.zombies\n", Said);
        Assert.Contains("open https://play.google.com/store/apps/dev?id=0000000000000000000\n", Said);
    }

    [Fact]
    public void ExitShowsAnAdAndQuits()
    {
        Do("click Exit");
        Assert.Contains("ad interstitial 3\nquit\n", Said);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeQuits()
    {
        Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VolumeMutesThenUnmutes()
    {
        Do("click Volume");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("VolumeOff", Get("Volume").GetComponent<Image>().sprite.name);
        Do("click Volume");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("VolumeOn", Get("Volume").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void FreshLevelSelectHasOnlyLevelOneUnlockedAndCurrent()
    {
        Do("click Play");
        // The level list is the last thing printed. Each tile prints as number and icon sprite,
        // with "(locked)" when it is locked, followed by its indented child markers.
        Assert.EndsWith("1 [Icon1]\n  LevelNo \"1\"\n  CurrentLevel\n2 [Icon2] (locked)\n  LockIcon\n", Said);
    }

    [Fact]
    public void UnlockedTileOpensItsLevel()
    {
        Do("click Play", "click 1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Complete"));
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void LockedTileCannotBeTapped()
    {
        Do("click Play", "click 2");
        // The host does not invoke a button that cannot be tapped. It prints "cannot do" instead,
        // so no level is stored and the scene stays the same.
        Assert.Contains("cannot do: click 2\n", Said);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void LevelSetUpShowsTheLevelAndTypesTheInstruction()
    {
        Do("click Play", "click 1");
        Assert.True(Get("Level1").activeSelf);
        Assert.True(Get("Gun3").activeSelf);
        Assert.Equal(2, Level.map_data.red_move_pos.Count);
        Assert.Equal(Level.levels[0].LevelSetting.enemySpawnPos, Level.map_data.enemy_spawn_point);
        Assert.Equal(10f, Camera.main.transform.localRotation.eulerAngles.x);
        Assert.Equal(4f, Get("Player").transform.position.x);
        Assert.True(Level.imgTime.activeSelf);
        // The instruction is typed out a letter at a time: only its first letter shows at once,
        // and the full text and the OK button appear after 3 seconds.
        Assert.Equal("S", Level.txt_Ins.text);
        Assert.False(Level.btnOK.activeSelf);
        Do("wait 3");
        Assert.Equal("Survive the countdown", Level.txt_Ins.text);
        Assert.True(Level.btnOK.activeSelf);
    }

    [Fact]
    public void ControlsCannotBePressedBeforeStart()
    {
        Do("click Play", "click 1", "press Fire");
        Assert.Contains("cannot do: press Fire\n", Said);
        // The rejected press leaves the fire button's pressed flag false.
        Assert.False(Get("Fire").GetComponent<UnityUIButtonFire>().pressed);
    }

    [Fact]
    public void StartRunsTheCountdownShowsTheControlsThenSpawnsZombies()
    {
        Do("click Play", "click 1", "wait 3", "click OK", "click Start", "wait 1.5");
        Assert.False(Level.pnlIns.activeSelf);
        // The label fixes minutes at 00 and shows the floor of the seconds left, so a value of
        // 28.6 reads "00:28".
        Assert.Equal($"00:{Math.Floor(Level.sliderTime.value):00}", Level.txt_time.text);
        Assert.True(Level.sliderTime.value < Level.sliderTime.maxValue - 1.5f);
        Assert.True(Get("Fire").GetComponent<Image>().enabled);
        Assert.Empty(Zombies);
        // Zombies first appear between 1.5 and 3.5 seconds after Start, together with interstitial
        // ad 1.
        Do("wait 2");
        Assert.Contains("ad interstitial 1\n", Said);
        Assert.NotEmpty(Zombies);
    }

    [Fact]
    public void TimeLevelIsWonWhenTheCountdownEnds()
    {
        // Start works without OK being clicked first. At 30 seconds the level is not yet won, but
        // by 36 seconds it is.
        Do("click Play", "click 1", "click Start", "wait 30");
        Assert.False(Level.pnlLevelUp.activeSelf);
        Do("wait 6");
        Assert.Equal("00:00", Level.txt_time.text);
        Assert.Empty(Zombies);
        Assert.False(Get("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("sound LevelUp\n", Said);
        Assert.True(Level.pnlLevelUp.activeSelf);
        Assert.InRange(PlayerPrefs.GetInt("TotalScore"), 30, 49);
        Assert.Equal(PlayerPrefs.GetInt("TotalScore").ToString(), Level.txt_LvlUp.text);
    }

    [Fact]
    public void ScoreLevelIsWonWhenKillsReachTheTarget()
    {
        // Storing Level2 as 1 unlocks tile 2 without playing level 1.
        PlayerPrefs.SetInt("Level2", 1);
        Do("click Play", "click 2", "click Start", "press Fire", "wait 6");
        // After 6 seconds of firing, 2 to 4 kills are counted. The target of 5 is reached by 13
        // seconds.
        Assert.InRange(Game._lvlScore, 2, 4);
        Assert.False(Level.pnlLevelUp.activeSelf);
        Do("wait 7");
        Assert.Equal("5", Level.txt_cmplt.text);
        Assert.True(Level.pnlLevelUp.activeSelf);
        Assert.InRange(PlayerPrefs.GetInt("TotalScore"), 35, 54);
    }

    [Fact]
    public void GameOverFreezesAndRemovesZombiesAndKeepsTheScore()
    {
        // The send command triggers game over directly instead of waiting for the player to die.
        Do("click Play", "click 1", "click Start", "press Fire", "wait 4.5", "release Fire", "wait 2", "send GameManager ShowGameOverMenu");
        Assert.True(Level.pnlFailed.activeSelf);
        Assert.Contains("sound LevelFail\n", Said);
        Assert.NotEmpty(Zombies);
        // Zombies left on screen after game over are stopped and shown idle, and they are gone
        // within 3 more seconds.
        Assert.All(Zombies, z => Assert.True(z.GetComponent<NavMeshAgent>().isStopped && z.GetComponent<Animator>().GetBool("idle")));
        Do("wait 3");
        Assert.Empty(Zombies);
        Assert.True(Game._lvlScore > 0);
        // Saved progress was cleared, so the total equals this level's score alone.
        Assert.Equal(Game._lvlScore, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void PauseFreezesTheCountdownAndResumeGoesOn()
    {
        Do("click Play", "click 1", "click Start", "wait 4", "click Pause");
        // Values captured right after pausing must not change during the 5-second wait, which
        // shows that both the countdown and spawning are frozen.
        float left = Level.sliderTime.value;
        int zombies = Zombies.Length;
        Do("wait 5");
        Assert.True(Level.pnlPause.activeSelf);
        Assert.Equal(zombies, Zombies.Length);
        Assert.Equal(left, Level.sliderTime.value);
        Do("click Resume", "wait 1");
        Assert.False(Level.pnlPause.activeSelf);
        Assert.True(Level.sliderTime.value < left - 1f);
    }

    [Fact]
    public void RestartRetryAndHomeLoadTheirScenesAndRateOpensTheStore()
    {
        Do("click Play", "click 1", "click Pause");
        Game first = Level;
        Do("click Restart");
        Assert.Contains("ad interstitial 3\n", Said);
        Assert.NotSame(first, Level);
        Game second = Level;
        Do("send GameManager ShowGameOverMenu", "wait 1", "click Retry");
        Assert.NotSame(second, Level);
        Assert.Equal("GamePlay", Scene);
        Do("send GameManager Rate");
        // The GameManager's Rate opens a store page with an empty app id, unlike the menu's Rate
        // button.
        Assert.Contains("open https://play.google.com/store/apps/details?id=\n", Said);
        Do("click Pause", "click Home");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void NextLevelUnlocksTheNextOneWithThreeStarsOnTheFinished()
    {
        // 36 seconds is enough to win level 1. Next shows interstitial ad 2 and returns to level
        // selection, where level 1 shows three stars and level 2 is current.
        Do("click Play", "click 1", "click Start", "wait 36", "click Next");
        Assert.Contains("ad interstitial 2\n", Said);
        Assert.EndsWith("1 [Icon1]\n  LevelNo \"1\"\n  Star1\n  Star2\n  Star3\n2 [Icon2]\n  LevelNo \"2\"\n  CurrentLevel\n", Said);
    }

    [Fact]
    public void FireButtonsFireAndZoomTheCameraWhilePressed()
    {
        Do("click Play", "click 1", "click Start");
        foreach (string name in new[] { "Fire", "TouchFire" })
        {
            // Each button is released before the next one is pressed, so both start from the
            // normal view.
            Do("press " + name);
            Assert.True(Get(name).GetComponent<Ixvavo.MobileTPS.Button>().pressed);
            // The camera zooms to a 35-degree field of view while a fire button is held, and
            // returns to 60 on release.
            Assert.Equal(35f, Camera.main.fieldOfView);
            Do("release " + name);
            Assert.False(Get(name).GetComponent<Ixvavo.MobileTPS.Button>().pressed);
            Assert.Equal(60f, Camera.main.fieldOfView);
        }
    }
}
