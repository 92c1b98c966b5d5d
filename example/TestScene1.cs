// The host's part: the scene TestScene1 built in code, with the objects, inspector values and
// prefabs that the scripts find, in place of Unity's scene file. Sprites and music are blank.
using UnityEngine;
using UnityEngine.UI;

public static class TestScene1
{
    /// <summary>
    /// Stores Build under the name Program.Start loads; Build runs on each LoadScene, so the scene
    /// is rebuilt from nothing every time.
    /// </summary>
    public static void Register() => Host.RegisterScene("TestScene1", Build);

    /// <summary>
    /// The object joins the scene list at once; parent is set before localPosition, so x, y, z
    /// count from the parent.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// RectTransform swaps out the plain Transform, keeping position and scale; when T is
    /// RectTransform itself, a second replaces the first.
    /// </summary>
    static T Ui<T>(string name) where T : Component, new()
    {
        GameObject o = Make(name);
        o.AddComponent<RectTransform>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Sets the flag Program.Screen reads to tell whether a screen is shown, and returns the
    /// animator for chaining.
    /// </summary>
    static Animator Hidden(Animator animator, bool hidden)
    {
        animator.SetBool("Hidden", hidden);
        return animator;
    }

    /// <summary>
    /// Every box is a trigger, one unit deep; a disabled box is left out of raycasts and trigger
    /// checks until enabled.
    /// </summary>
    static BoxCollider Box(GameObject o, float width, float height, bool enabled = true)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1f);
        box.isTrigger = true;
        box.enabled = enabled;
        return box;
    }

    /// <summary>
    /// Seconds × 8000 samples at 8000 Hz gives a clip that long: 0.2 s is 1600 samples, length 0.2,
    /// how long isPlaying then holds.
    /// </summary>
    static AudioSource Music(GameObject o, float seconds)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = AudioClip.Create(o.name, (int)(seconds * 8000), 1, 8000, false);
        return source;
    }

    static void Button(string name, System.Action handler) => Ui<Button>(name).onClick.AddListener(handler);

    /// <summary>
    /// Built with the scripts a hit effect needs, then taken out of the scene, so it exists only as
    /// a template.
    /// </summary>
    static GameObject Particle(string name)
    {
        GameObject o = Make(name);
        o.AddComponent<ParticleSystem>();
        o.AddComponent<HitParticleScript>();
        return Host.Prefab(o);
    }

    /// <summary>
    /// Each customer sits at z 0.2 with its place in line and a personSPRITE child holding an
    /// Animator; callers decide whether it stays in the scene or becomes a prefab.
    /// </summary>
    static GameObject Npc(string name, int posInLine, float x)
    {
        GameObject npc = Make(name, x, 0f, 0.2f);
        npc.AddComponent<NPCController>().posInLine = posInLine;
        Make("personSPRITE", parent: npc.transform).AddComponent<Animator>();
        return npc;
    }

    /// <summary>
    /// Runs while Host.loading is set, so no Awake fires until every object exists and Find calls
    /// in Awake see every scene object.
    /// </summary>
    static void Build()
    {
        // Prefabs
        GameObject badguy = Make("BADGUY");
        badguy.AddComponent<BadguyController>();
        badguy.AddComponent<AudioSource>();
        // With drag 10 and 0.02 s frames, each physics step keeps 1 − 10 × 0.02 = 0.8 of the
        // velocity.
        badguy.AddComponent<Rigidbody>().drag = 10f;
        Box(badguy, 0.5f, 1f);
        Make("badguySPRITE", parent: badguy.transform).AddComponent<Animator>();
        Resources.Register("BADGUY", badguy);
        GameObject rope = Make("rope");
        rope.AddComponent<RopeScript>();
        Make("ropeSprite", parent: rope.transform).AddComponent<Animator>();
        Resources.Register("Dollar Particle System", Particle("Dollar Particle System"));
        Resources.Register("Glass Particle System", Particle("Glass Particle System"));
        Resources.Register("Roof Particle System", Particle("Roof Particle System"));

        // The scene's scripts
        GameObject scene = Make("_SCENE");
        GameManager game = scene.AddComponent<GameManager>();
        game.pauseOn = new Sprite { name = "pauseOn" };
        game.pauseOff = new Sprite { name = "pauseOff" };
        game.audioOn = new Sprite { name = "audioOn" };
        game.audioOff = new Sprite { name = "audioOff" };
        scene.AddComponent<SpawnerScript>().canSpawn = true;
        scene.AddComponent<TutorialScript>();
        PoolScript pool = scene.AddComponent<PoolScript>();
        pool.NPC1 = Host.Prefab(Npc("NPC", 99, -8f));
        pool.rope1 = Host.Prefab(rope);
        pool.hit1 = Particle("hit");
        pool.land1 = Particle("land");
        Purchaser purchaser = scene.AddComponent<Purchaser>();

        // The queue: four customers and the player, in their places
        for (int i = 0; i < 4; i++) Npc(i == 0 ? "PERSON" : "PERSON (" + i + ")", i, 5f - i / 1.5f);
        GameObject player = Make("PLAYER", 5f - 4 / 1.5f);
        player.AddComponent<PlayerController>().posInLine = 4;
        player.AddComponent<AudioScript>();
        player.AddComponent<AudioSource>();
        Box(player, 0.5f, 1f);
        GameObject sprite = Make("playerSPRITE", parent: player.transform);
        sprite.AddComponent<Animator>();
        sprite.AddComponent<AudioSource>();
        // The punch boxes sit half a unit either side of the player and start disabled, so they
        // touch nothing until enabled.
        Box(Make("punch_LEFT", -0.5f, parent: player.transform), 0.6f, 1f, false);
        Box(Make("punch_RIGHT", 0.5f, parent: player.transform), 0.6f, 1f, false);

        // The bank
        TellerScript teller = Make("TELLER", 6.2f).AddComponent<TellerScript>();
        teller.normSprite = new Sprite { name = "normSprite" };
        teller.helpSprite = new Sprite { name = "helpSprite" };
        teller.pooledInLine = new System.Collections.Generic.List<GameObject>();
        Make("deskSPRITE", 6f).AddComponent<SpriteRenderer>().sprite = teller.normSprite;
        Make("CHEQUE", 5.6f).AddComponent<SpriteRenderer>().enabled = false;
        Box(Make("DeskL", -6f), 0.5f, 2f);
        Box(Make("DeskR", 6.1f), 0.5f, 2f);
        // At z -10 the camera's rays along +z reach every box in this scene; orthographicSize 3
        // shows six units of height, and SmoothFollow tracks the player.
        GameObject camera = Make("Main Camera", 2f, 0f, -10f);
        camera.AddComponent<Camera>().orthographicSize = 3f;
        camera.AddComponent<SmoothFollow>().target = player.transform;
        Music(Make("MinuteHand", 1f, 2f), 0.2f);
        Music(Make("HourHand", 1f, 2f), 60f);

        // Screens and prompts
        Hidden(Ui<Animator>("JalbeVelBlack"), true);
        Ui<Animator>("BLACK");
        Hidden(Ui<Animator>("LOSE SCREEN"), true);
        Hidden(Ui<Animator>("WIN SCREEN"), true);
        Animator title = Ui<Animator>("TITLESCREEN");
        Music(title.gameObject, 30f);
        foreach (string name in new[] { "HelpImage", "NextImage", "BoxPause" }) Ui<Animator>(name);
        // StreakTotalText needs both: an Animator, hidden at first, and the Text whose value the
        // paused line shows.
        Hidden(Ui<Animator>("StreakTotalText"), true).gameObject.AddComponent<Text>();
        foreach (string name in new[] { "MoneyText", "BalanceText", "TotalMoneyText", "PlusMoneyText", "TutorialButtonText", "DonateWords", "DonateWordsText" }) Ui<Text>(name);
        Ui<Text>("TextL").text = "TAP";
        Ui<Text>("TextR").text = "TAP";
        Ui<Text>("TextLine").text = "GET IN LINE";
        foreach (string name in new[] { "BoxL", "BoxR", "BoxLine" }) Ui<Image>(name);
        Ui<Image>("IndicatorImage").enabled = false;
        Ui<RectTransform>("OPTIONSCREEN").anchoredPosition = new Vector2(1400f, 0f);

        // Buttons, with the handlers the editor wires to them
        Button("PauseButton", game.HitPauseButton);
        GameObject.Find("PauseButton").AddComponent<Image>().sprite = game.pauseOff;
        GameObject.Find("PauseButton").AddComponent<Animator>();
        Button("AudioButton", game.HitAudioButton);
        GameObject.Find("AudioButton").AddComponent<Image>().sprite = game.audioOn;
        Button("OptionsButton", game.HitOptionsButton);
        Button("BackButton", game.HitBackButton);
        Button("SignInButton", game.HitSignInButton);
        Button("SignOutButton", game.HitLogoutButton);
        Button("LeaderboardButton", game.HitLeaderboardButton);
        Button("TutorialButton", game.HitTutorialButton);
        Button("GoNextWeekButton", game.HitNextWeekButton);
        Button("NextDayButton", game.HitNextDayButton);
        Button("RetryButton", game.HitRetryButton);
        Button("QuitButton", game.HitQuitButton);
        Button("DonateButton", purchaser.BuyRemoveAds);
        Button("RestoreButton", purchaser.RestorePurchases);
    }
}
