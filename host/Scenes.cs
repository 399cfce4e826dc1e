// The game's four scenes in build order, built as the scene files would hold them: objects,
// components, inspector values and the Button and UnityEvent wiring. A blank Sprite or AudioClip
// with a name stands for missing art and sound.
using System;
using System.Collections.Generic;
using Ixvavo.MobileTPS;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public static class Scenes
{
    /// <summary>
    /// The list position is the build index that LoadScene(int) takes and GetActiveScene reports:
    /// MainMenu 0, LevelSelection 1, Loading 2, GamePlay 3. Engine.Frame calls a builder only after
    /// removing every object of the previous scene.
    /// </summary>
    public static void Register()
    {
        Engine.scenes = new List<(string, Action)> { ("MainMenu", MainMenu), ("LevelSelection", LevelSelection), ("Loading", Loading), ("GamePlay", GamePlay) };
    }

    static void MainMenu()
    {
        // Each scene except Loading builds its own Audio object, because a load removes the
        // previous one; GlobalAudioPlayer.audioPlayer points at the new one once its Awake runs.
        Audio();
        GameStart menu = Add("Menu", null, typeof(GameStart)).GetComponent<GameStart>();
        Click("Play", null, menu.PlayLevel);
        Click("Rate", null, menu.Rate);
        Click("More", null, menu.More);
        Click("Exit", null, menu.Exit);
        // Click returns the GameObject, so the menu keeps a handle on the volume button, which
        // starts with the VolumeOn sprite.
        menu.VolumeButton = Click("Volume", null, menu.Volume_Button);
        menu.VolumeOn = new Sprite { name = "VolumeOn" };
        menu.VolumeOff = new Sprite { name = "VolumeOff" };
        menu.VolumeButton.GetComponent<Image>().sprite = menu.VolumeOn;
    }

    /// <summary>
    /// The tiles are named 1 and 2, and the host's commands use those names to reach them.
    /// </summary>
    static void LevelSelection()
    {
        Audio();
        // LevelManger's Awake runs in the first frame and fills its two-slot Levels and Stars
        // arrays from PlayerPrefs.
        LevelManager();
        foreach (string level in new[] { "1", "2" })
        {
            GameObject tile = Add(level, null, typeof(Image), typeof(Button), typeof(Levels));
            Levels levels = tile.GetComponent<Levels>();
            levels.btn = tile.GetComponent<Button>();
            // Each tile starts with a non-interactable button and a visible LockIcon, with its
            // number, stars and current-level marker hidden. While the button stays
            // non-interactable, Host.Tappable refuses it and a click on the tile fails.
            levels.btn.interactable = false;
            levels.btn.onClick.AddListener(levels.Play);
            // Hide returns the object it hid, so it can wrap Add inline.
            levels.LevelNo = Hide(Add("LevelNo", tile, typeof(Text))).GetComponent<Text>();
            levels.Stars = new[] { Hide(Add("Star1", tile, typeof(Image))), Hide(Add("Star2", tile, typeof(Image))), Hide(Add("Star3", tile, typeof(Image))) };
            levels.CurrentLevel = Hide(Add("CurrentLevel", tile, typeof(Image)));
            levels.LockIcon = Add("LockIcon", tile, typeof(Image));
        }
    }

    /// <summary>
    /// The Loading component's Start loads GamePlay by name in its first frame. Host.Run keeps
    /// running while that load is pending, so passing through Loading needs no extra command.
    /// </summary>
    static void Loading()
    {
        Add("Loading", null, typeof(Loading));
    }

    static void GamePlay()
    {
        Audio();
        // The Music source is only flagged as playing; it has no clip.
        Add("Music", null, typeof(AudioSource)).GetComponent<AudioSource>().isPlaying = true;
        GameObject camera = Add("Main Camera", null, typeof(Camera), typeof(GameCamera));
        // The MainCamera tag lets Camera.main find this camera, so Print shows its field of view,
        // which GameCamera sets each frame to 60 or 35 depending on zoomed.
        camera.tag = "MainCamera";
        GameObject pos = Add("Pos", null);
        pos.tag = "Pos";
        pos.transform.position = new Vector3(4, 0, 2);
        GameObject player = Add("Player", null, typeof(Agent), typeof(AgentBehaviour), typeof(Animator));
        player.GetComponent<Agent>().game_camera = camera.GetComponent<GameCamera>();
        player.GetComponent<Agent>().behaviour = player.GetComponent<AgentBehaviour>();
        // Animator.Play passes each state name it receives, such as the shoot and hide that
        // AgentBehaviour plays, to this SentEvent's OnStateEnter.
        player.GetComponent<Animator>().behaviours.Add(new SentEvent());
        LevelManager();

        Game game = Add("GameManager", null, typeof(Game)).GetComponent<Game>();
        game.levelStartFrom = 1;
        game.levels = new[] { Level("Level1", Game.LevelType.Time, "Survive the countdown"), Level("Level2", Game.LevelType.Score, "") };
        // Game itself must size the guns array; this loop only fills it. AgentBehaviour reads the
        // 0.2 s fire rate through the GunIndex pref, so held fire shoots about every 12 frames at
        // 60 per second.
        for (int i = 0; i < game.guns.Length; i++)
        {
            game.guns[i] = new Game.Gun { item = Hide(Add("Gun" + (i + 1), null)), fireRate = 0.2f };
        }
        // The prefab is hidden and tag lookups skip inactive objects, so AgentBehaviour's search
        // for an Enemy finds only spawned zombies, never this one.
        GameObject zombie = Hide(Add("Zombie", null, typeof(Animator), typeof(NavMeshAgent)));
        zombie.tag = "Enemy";
        game.enemy_prefab = new[] { zombie };
        game.map_data = new MapData { red_move_pos = new List<Transform>(), enemy_spawn_point = new List<Transform>() };
        game.player = player;
        game.gunLight = Add("GunLight", null);

        // pnlMain, holding Start and Pause, is the only panel active at the start.
        game.pnlMain = Add("pnlMain", null, typeof(Image));
        GameObject start = Click("Start", game.pnlMain, game.StartGame);
        Click("Pause", game.pnlMain, game.Pause);
        game.pnlIns = Hide(Add("pnlIns", null, typeof(Image)));
        game.txt_Ins = Label("txt_Ins", game.pnlIns);
        // OK runs its two listeners in the order they were added: game.Ok first, then the one
        // below that hides the instruction panel.
        game.btnOK = Hide(Click("OK", game.pnlIns, game.Ok));
        game.btnOK.GetComponent<Button>().onClick.AddListener(() => game.pnlIns.SetActive(false));
        game.imgTime = Hide(Add("imgTime", null, typeof(Image)));
        game.txt_time = Label("txt_time", game.imgTime);
        game.sliderTime = Add("sliderTime", game.imgTime, typeof(Slider)).GetComponent<Slider>();
        game.imgCount = Hide(Add("imgCount", null, typeof(Image)));
        game.txt_cmplt = Label("txt_cmplt", game.imgCount);
        game.txt_total = Label("txt_total", game.imgCount);
        game.Controls = Add("Controls", null);
        Add("Fire", game.Controls, typeof(Image), typeof(UnityUIButtonFire));
        // TouchFire carries both gesture components, so the host's press and release commands on
        // it raise their Pressed and Released events.
        Add("TouchFire", game.Controls, typeof(Image), typeof(PressGesture), typeof(ReleaseGesture), typeof(TouchScriptButtonFire));
        game.pnlPause = Hide(Add("pnlPause", null, typeof(Image)));
        Click("Resume", game.pnlPause, game.Resume);
        Click("Restart", game.pnlPause, game.Restart);
        Click("Home", game.pnlPause, game.Home);
        game.pnlLevelUp = Hide(Add("pnlLevelUp", null, typeof(Image)));
        game.txt_LvlUp = Label("txt_LvlUp", game.pnlLevelUp);
        Click("Next", game.pnlLevelUp, game.NextLevel);
        Click("Rate", game.pnlLevelUp, game.Rate);
        game.pnlFailed = Hide(Add("pnlFailed", null, typeof(Image)));
        Click("Retry", game.pnlFailed, game.GameRestart);
        // Two objects are named Home. Find takes the first active one in creation order, so a
        // click reaches whichever panel's Home is showing, or pnlPause's if both are.
        Click("Home", game.pnlFailed, game.Home);

        // These events only show or hide objects; starting the game hides the Start button.
        game.EventGameStart = Event(() => start.SetActive(false));
        game.EventGamePause = Event(() => game.pnlPause.SetActive(true));
        game.EventGameResume = Event(() => game.pnlPause.SetActive(false));
        game.EventGameOver = Event(() => game.pnlFailed.SetActive(true));
        game.EventLevelUp = Event(() => game.pnlLevelUp.SetActive(true));
    }

    // A level about 30 s long (a Time level) or with a target of 5 kills (a Score level).
    static Game.Levels Level(string name, Game.LevelType type, string instruction)
    {
        // Each call adds four active objects with no components, two covers and two spawn points.
        // They print nothing, and the level-name prefix keeps Level1's apart from Level2's.
        Game.LevelSetting setting = new Game.LevelSetting
        {
            enemyEndIndex = 1,
            targetScore = 5,
            levelTimeStartRange = 30,
            levelTimeEndRange = 31,
            playerMovePos = new List<Transform> { Add(name + "Cover1", null).transform, Add(name + "Cover2", null).transform },
            enemySpawnPos = new List<Transform> { Add(name + "Spawn1", null).transform, Add(name + "Spawn2", null).transform },
            camRotation = new Vector3(10, 0, 0),
        };
        return new Game.Levels { name = name, item = Hide(Add(name, null)), levelType = type, LevelSetting = setting, instruction = instruction };
    }

    static void Audio()
    {
        // playSFX matches clips by name. PlayOneShot prints "sound" and the name while
        // AudioListener.volume is above zero.
        GameObject audio = Add("Audio", null, typeof(GlobalAudioPlayer), typeof(AudioSource));
        audio.GetComponent<GlobalAudioPlayer>().clips = new[] { new AudioClip { name = "ButtonSound" }, new AudioClip { name = "LevelUp" }, new AudioClip { name = "LevelFail" } };
    }

    static void LevelManager()
    {
        LevelManger manager = Add("LevelManager", null, typeof(LevelManger)).GetComponent<LevelManger>();
        manager.zigzag = manager.icons = true;
        manager.icon = new[] { new Sprite { name = "Icon1" }, new Sprite { name = "Icon2" } };
        // Both arrays need two slots before Awake runs: Awake loops over Levels.Length and writes
        // Stars at the same index, and there are two level tiles.
        manager.Levels = new bool[2];
        manager.Stars = new int[2];
    }

    static GameObject Add(string name, GameObject parent, params Type[] components)
    {
        // The constructor adds a Transform first, then the listed components in order, and appends
        // the object to Engine.objects. Creation order therefore decides which object Find returns
        // and the order in which Print walks the roots.
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static GameObject Click(string name, GameObject parent, UnityAction onClick)
    {
        // Image plus Button makes the object both printed and clickable.
        GameObject g = Add(name, parent, typeof(Image), typeof(Button));
        g.GetComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static Text Label(string name, GameObject parent)
    {
        return Add(name, parent, typeof(Text)).GetComponent<Text>();
    }

    static GameObject Hide(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static UnityEvent Event(UnityAction call)
    {
        UnityEvent e = new UnityEvent();
        e.AddListener(call);
        return e;
    }
}
