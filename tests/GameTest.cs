/*
 * Gives each xUnit test a freshly started game and the helpers to drive and inspect it. The
 * constructor points PlayerPrefs at a private temp file, resets the static game, player, teller,
 * store, ad and sign-in state, and only then calls Play.Start. Do feeds commands to Play.Do and
 * WaitFor advances Host frames. These statics are shared by every test, which is why the assembly
 * turns off test parallelization.
 */
using System;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts TestScene1 as the example does, with its own PlayerPrefs file, a seeded Random
/// and the static fields that the game keeps between scenes put back.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file; its path is kept and reused as this test's
    /// PlayerPrefs file.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    protected GameTest(int savedMoney = 100, int seed = 1)
    {
        // Deleting the file first means PlayerPrefs begins with no saved keys.
        File.Delete(prefs);
        PlayerPrefs.path = prefs;
        // With the default, TotalMoney is saved as 100; a value of 0 or less leaves the key
        // absent.
        if (savedMoney > 0) PlayerPrefs.SetInt("TotalMoney", savedMoney);
        UnityEngine.Random.InitState(seed);
        GameManager.soundOn = true;
        GameManager.playedJalbevel = GameManager.playedIntro = GameManager.gamePaused = false;
        GameManager.chequeCashed = GameManager.inGame = GameManager.lost = false;
        GameManager.removedAds = GameManager.showLeaderboard = GameManager.doneTutorial = false;
        GameManager.difficulty = GameManager.totalMoney = GameManager.randAdCount = 0;
        GameManager.randAdMax = 2;
        GameManager.totalTime = 0;
        PlayerController.dead = PlayerController.canMove = false;
        PlayerController.punchPower = 500f;
        TellerScript.occupied = TellerScript.badguyInRange = false;
        // Purchaser's private static store fields are cleared by reflection; if a field were
        // renamed, GetField would return null and SetValue would throw.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        Advertisement.shown = 0;
        UnityPurchasing.paid = false;
        // Activate reuses the existing Instance, so scores left by earlier tests must be cleared
        // here.
        PlayGamesPlatform.Activate().scores.Clear();
        PlayGamesPlatform.Instance.refuseSignIn = false;
        Host.quit = false;
        // Runs last so the scene starts from the state reset above.
        Play.Start();
    }

    public void Dispose() => File.Delete(prefs);

    protected static string Do(params string[] commands)
    {
        // Do returns the screen from the last command only, or null if no command is given.
        string screen = null;
        foreach (string command in commands) screen = Play.Do(command);
        return screen;
    }

    // Past the splash, tap to start, and the player can move.
    protected static string StartRound() => Do("wait 1.5", "tap", "wait 0.5");

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static GameManager Game => Find<GameManager>("_SCENE");
    protected static PlayerController Player => Find<PlayerController>("PLAYER");
    protected static TellerScript Teller => Find<TellerScript>("TELLER");
    protected static bool Shown(string name) => !Find<Animator>(name).GetBool("Hidden");

    /// <summary>
    /// Get and Set look up instance fields, public or not, by name on the runtime type; an unknown
    /// name makes GetField return null and throws.
    /// </summary>
    protected static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    // Keeps robbers away, for jobs that need a long quiet round.
    protected static void NoRobbers() => Set(Find<SpawnerScript>("_SCENE"), "badguySpawnTimeRand", 1e6f);

    // Waits up to the given game time for a condition, a frame at a time.
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        // The condition is checked before each frame and once more after the loop, so a condition
        // met on the final frame still returns true; with zero seconds it is checked exactly once.
        for (float t = 0f; t < seconds; t += Host.frameTime)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }
}
