/*
 * Builds each scene of the build in code and registers one maker per scene, so that Engine.Load
 * can rebuild any scene from its build index. Every maker creates its objects through the small
 * Make, Box, Sound, Button and Audio helpers, then sets the scripts' fields by hand, as the
 * Inspector would. Engine.Load runs a maker while it is building and only afterwards sends Awake,
 * so fields assigned after AddComponent are already in place when Awake runs. The level scenes all
 * reuse the one Level maker, so every level is built the same way.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The build's scenes, made in code: each object carries the scripts and the fields that the
/// Inspector would set. Art is a named placeholder. Levels 1 to 20 (build index 2 to 21) share one
/// layout: the ball starts at the origin; tilting forward rolls it over two coins to the finish,
/// right into the hole, left through the wall to the edge.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Price of each shop ball by panel index. Its seven entries match the seven panels, price
    /// texts and ball materials made below. Main uses it both for the tap handler and for the
    /// label.
    /// </summary>
    static readonly int[] ballPrices = { 10000, 20000, 30000, 40000, 50000, 100000, 0 };

    public static void Register()
    {
        // Returns once scenes exist, so a second call doesn't append a second set of scenes.
        if (SceneManager.sceneCountInBuildSettings > 0)
            return;
        // The order of registration fixes the build index, and Main must come first because the
        // host loads index 0.
        SceneManager.AddScene("Main", Main);
        SceneManager.AddScene("LoadingScreen", LoadingScreen);
        for (int i = 1; i <= 20; i++)
            SceneManager.AddScene("Level" + i, Level);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        // The tag is set only here; Make<T> always passes the default tag, so Box sets its tag
        // afterwards.
        GameObject go = new GameObject(name) { tag = tag };
        if (parent)
            go.transform.parent = parent.transform;
        return go;
    }

    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    /// <summary>
    /// A button whose OnClick plays the click sound, then calls its method.
    /// </summary>
    static GameObject Button(string name, GameObject parent, AudioManager audio, Action onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // Listeners run in the order added, so the click sound plays before the button's own
        // method.
        button.onClick.AddListener(audio.Click);
        button.onClick.AddListener(onClick);
        return go;
    }

    static Collider Box(string name, float x, float z, float width, float depth, bool trigger, string tag = "Untagged", GameObject parent = null)
    {
        Collider box = Make<Collider>(name, parent);
        box.gameObject.tag = tag;
        // Every box is one unit tall with its centre at y 0.5, so its bottom sits at ground level.
        box.transform.position = new Vector3(x, 0.5f, z);
        box.size = new Vector3(width, 1f, depth);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Source 0 is the music and source 1 the click sound.
    /// </summary>
    static AudioManager Audio(GameObject parent)
    {
        // The manager itself is always a root object; only its two buttons go under the parent,
        // which in Main is null, so they are roots too.
        AudioManager audio = Make<AudioManager>("AudioManager");
        Sound(audio.gameObject, "Music");
        Sound(audio.gameObject, "Click");
        audio.musicButton = Button("music", parent, audio, audio.Music).GetComponent<Image>();
        audio.soundButton = Button("sound", parent, audio, audio.Sound).GetComponent<Image>();
        return audio;
    }

    static void Main()
    {
        AudioManager audio = Audio(null);

        Image background = Make<Image>("Background");
        // The fader is given the Image on its own object.
        background.gameObject.AddComponent<BGFader>().img1 = background;
        Points points = Make<Text>("Points").gameObject.AddComponent<Points>();

        GameObject menu = Make("Menu");
        MainSceneAnimator intro = menu.AddComponent<MainSceneAnimator>();
        intro.menu = menu.AddComponent<Animator>();
        intro.appName = Make<Animator>("AppName");
        intro.appName1 = Make<Animator>("AppName1");
        intro.fireSupport = Make<Animator>("FireSupport");

        GameObject levels = Make("LevelMenu");
        levels.AddComponent<Animator>();
        LevelMenu levelMenu = levels.AddComponent<LevelMenu>();
        levelMenu.star = new Sprite("Star");
        levelMenu.levelButtonsImage = Enumerable.Range(1, 6).Select(i => Make<Image>("Star" + i, levels)).ToArray();
        for (int i = 1; i <= 2; i++)
        {
            Text number = null;
            // The lambda captures the variable, not its value, so it reads the Text that is
            // assigned on this same line by the time a tap arrives. The variable is declared
            // inside the loop, so each button gets its own.
            number = Button("level" + i, levels, audio, () => levelMenu.LevelButton(number)).AddComponent<Text>();
            number.text = "" + i;
        }

        LevelSelect levelSelect = menu.AddComponent<LevelSelect>();
        levelSelect.caveText = intro.appName.gameObject;
        levelSelect.labyrinthText = intro.appName1.gameObject;
        levelSelect.levelMenu = levels;
        Button("play", menu, audio, menu.AddComponent<PlayButton>().Play);
        Button("levels", menu, audio, levelSelect.LevelMenu);
        Button("levels-back", levels, audio, levelSelect.Back);

        GameObject shop = Make("Shop");
        shop.AddComponent<Animator>();
        ShopMenu shopMenu = shop.AddComponent<ShopMenu>();
        shopMenu.notificationAni = Make<Animator>("Notification", shop);
        shopMenu.notifyText = shopMenu.notificationAni.gameObject.AddComponent<Text>();
        shopMenu.ballText = new Text[7];
        shopMenu.panelToBeSelected = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // A copy is needed because the lambdas all share the loop's i, which is 7 once the
            // loop ends.
            int index = i;
            GameObject panel = Button("ball" + i, shop, audio, () => { shopMenu.SetIndex(index); shopMenu.Purchase(ballPrices[index]); });
            // The tint is not opaque white, so the host's screen lists each panel with its colour.
            panel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.153f);
            shopMenu.panelToBeSelected[i] = panel;
            shopMenu.ballText[i] = panel.AddComponent<Text>();
            shopMenu.ballText[i].text = "" + ballPrices[i];
        }

        ShopButton shopButton = menu.AddComponent<ShopButton>();
        shopButton.shopMenu = shop;
        shopButton.caveText = intro.appName.gameObject;
        shopButton.labyrinthText = intro.appName1.gameObject;
        shopButton.points = points;
        Button("shop", menu, audio, shopButton.ShopMenu);
        Button("shop-back", shop, audio, shopButton.Back);
        Button("reset", menu, audio, menu.AddComponent<PlayerPrefsDelete>().Reset);
    }

    static void LoadingScreen()
    {
        Slider progress = Make<Slider>("Progress");
        // The loader is handed the slider on its own object, which the host shows as the loading
        // bar.
        progress.gameObject.AddComponent<LoadLevel>().progress = progress;
    }

    static void Level()
    {
        Collider floor = Box("Floor", 10f, 9f, 40f, 32f, false);
        // With the floor's centre at -0.5 and the ball's at 0.5, RestsOn finds 0.5 - (-0.5) - (1 +
        // 1) / 2 = 0, under its 0.01 tolerance, so gravity stops pulling the ball. Both boxes are
        // solid, so they raise no trigger.
        floor.transform.position = new Vector3(10f, -0.5f, 9f);

        // The ball is a child of an empty Player object, and the ball itself carries the Player
        // tag.
        GameObject ball = Box("Ball", 0f, 0f, 1f, 1f, false, "Player", Make("Player")).gameObject;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshRenderer>();
        // Seven materials, one for each shop ball.
        ball.AddComponent<MaterialChange>().playerMaterial = Enumerable.Range(0, 7).Select(i => new Material("Ball" + i)).ToArray();
        Sound(ball, "Roll");
        Sound(ball, "Impact");
        ball.AddComponent<PlayerAudioManager>();
        PlayerMovement movement = ball.AddComponent<PlayerMovement>();
        movement.speed = 10;
        CoinScript coins = ball.AddComponent<CoinScript>();
        coins.coinSound = Sound(ball, "Coin");
        HoleScript hole = ball.AddComponent<HoleScript>();
        hole.explosionAudio = Sound(ball, "Explosion");
        hole.fire = Make("Fire", ball);
        // The fire starts inactive, so its light, sound and behaviours stay off the screen and out
        // of the frame loop until it is activated.
        hole.fire.SetActive(false);
        hole.fire.AddComponent<Light>();
        FireLightShadow fireLight = hole.fire.AddComponent<FireLightShadow>();
        fireLight.IntensityRangeA = 1f;
        fireLight.IntensityRangeB = 2f;
        hole.fire.AddComponent<LockRotation>();
        hole.fireSound = Sound(hole.fire, "Fire");

        // Only the ball has a Rigidbody, so these triggers fire only against it. For a coin at z
        // 5, both boxes are one unit wide, so the overlap begins once the ball's z passes 5 - (1 +
        // 1) / 2 = 4.
        Box("Coin1", 0f, 5f, 1f, 1f, true, "Coin").gameObject.AddComponent<Rotator>();
        Box("Coin2", 0f, 9f, 1f, 1f, true, "Coin").gameObject.AddComponent<Rotator>();
        // The wall spans x from -4.5 to -3.5 and z from -2 to 2, beside the ball's start.
        Box("Wall", -4f, 0f, 1f, 4f, true, "Wall");
        // The hole's overlap needs |dx| < (1 + 2) / 2 = 1.5, so it triggers once the ball's x
        // passes 4.5.
        Box("Hole", 6f, 0f, 2f, 2f, true, "Hole");
        // The finish overlaps the ball when its z exceeds 14 - 1.5 = 12.5 and |x - 2| < 4.5.
        FinishScript finish = Box("Finish", 2f, 14f, 8f, 2f, true).gameObject.AddComponent<FinishScript>();
        finish.system = Make<ParticleSystem>("Sparkle", finish.gameObject).gameObject;
        ParticleSystem fireworks = Make<ParticleSystem>("Fireworks", finish.gameObject);
        fireworks.gameObject.AddComponent<RandomColorParticles>().particles = fireworks;
        finish.outsideSystem = fireworks.gameObject;

        // The MainCamera tag marks this as the level's main camera.
        Camera main = Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        main.transform.position = new Vector3(0f, 6f, -6f);
        main.gameObject.AddComponent<CameraController>().target = ball.transform;
        RotateCamera intro = Make<RotateCamera>("Intro");
        intro.cam = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Both intro cameras share one position and differ only in yaw, 0 and 180 degrees,
            // which the host prints as "turned 180".
            intro.cam[i] = Make<Camera>("Intro Camera " + (i + 1), intro.gameObject).gameObject;
            intro.cam[i].transform.position = new Vector3(2f, 12f, 9f);
            intro.cam[i].transform.rotation = Quaternion.Euler(0f, 180f * i, 0f);
        }

        GameObject hud = Make("HUD");
        Canvas canvas = hud.AddComponent<Canvas>();
        Animator hudAnimator = hud.AddComponent<Animator>();
        // Here the music and sound buttons go under the HUD, next to the other HUD buttons.
        AudioManager audio = Audio(hud);
        Text display = Make<Text>("Display", hud);
        // The one Display text is shared by the intro, the movement, the finish and the pause
        // scripts.
        intro.display = display;
        intro.viewChangePanel = Make<Image>("ViewChange", hud);
        // Fully transparent black: the panel hides nothing, yet it still shows on the host's
        // screen because it isn't white.
        intro.viewChangePanel.color = new Color(0f, 0f, 0f, 0f);
        Timer timer = Make<Text>("Timer", hud).gameObject.AddComponent<Timer>();
        timer.rotateCamera = intro;
        movement.displayText = display;
        movement.rotateCamera = intro;
        hole.HUD = canvas;
        finish.HUD = canvas;
        finish.displayText = display;
        finish.playerMovement = movement;

        ScoreManager score = Make<ScoreManager>("ScoreManager");
        GameObject panel = Make("ScorePanel", hud);
        score.timer = timer;
        score.scoreText = Make<Text>("Score", panel);
        score.dashText = Make<Text>("Dash", panel);
        score.timerText = Make<Text>("TimerLine", panel);
        score.timerScoreText = Make<Text>("TimerScore", panel);
        score.firstTimeText = Make<Text>("FirstTimeLine", panel);
        score.firstTimeScoreText = Make<Text>("FirstTimeScore", panel);
        score.specialBallText = Make<Text>("SpecialBallLine", panel);
        score.specialBallScoreText = Make<Text>("SpecialBallScore", panel);
        score.coinText = Make<Text>("CoinLine", panel);
        score.coinScoreText = Make<Text>("CoinScore", panel);
        score.smallDashText = Make<Text>("SmallDash", panel);
        score.totalScoreText = Make<Text>("TotalScore", panel);
        GameObject[] stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            stars[i] = Make<Image>("ScoreStar" + (i + 1), panel).gameObject;
            stars[i].GetComponent<Image>().sprite = new Sprite("Star");
            // Inactive stars are skipped by the host's screen and the frame loop until the score
            // manager turns them on.
            stars[i].SetActive(false);
        }
        score.star1 = stars[0];
        score.star2 = stars[1];
        score.star3 = stars[2];
        coins.scoreManager = score;
        finish.scoreManager = score;

        Pause pause = Make<Pause>("Pause");
        pause.canvasAnimator = hudAnimator;
        pause.displayText = display;
        pause.player = ball;
        intro.pauseButton = Button("pause", hud, audio, pause.PauseButton).GetComponent<Button>();
        Button("resume", hud, audio, pause.Resume);
        PanelScript panelScript = Make<PanelScript>("Panel", hud);
        Button("home", hud, audio, panelScript.Home);
        Button("restart", hud, audio, panelScript.Restart);
        Button("next", hud, audio, panelScript.Next);
        Button("rate", hud, audio, panelScript.Rate);

        // Taken out of the scene's roots before its parts are added, so it never appears on
        // screen, never receives Awake, Start or Update, and serves only as the original that the
        // hole script's explosionGameobject refers to.
        GameObject explosion = Engine.Prefab(Make("Explosion"));
        explosion.AddComponent<Explosion>();
        explosion.AddComponent<Animator>();
        Collider blast = explosion.AddComponent<Collider>();
        // A 2 by 2 by 2 trigger box, twice the ball's size in each direction.
        blast.size = new Vector3(2f, 2f, 2f);
        blast.isTrigger = true;
        hole.explosionGameobject = explosion;
    }
}
