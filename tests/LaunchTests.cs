/*
 * Tests the launch flow from splash to title to round start, and also pausing, sound, options,
 * sign-in, quitting and the camera. Each test drives the scene through short text steps, then
 * asserts on static game state (GameManager, PlayerController, Time, AudioListener) and on scene
 * objects found by name. Tests that need a running round call StartRound first. The others work
 * from the title screen at launch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchShowsTheSplashThenTheTitleWithMusicSignsInAndFillsTheQueue()
    {
        Assert.True(Shown("JalbeVelBlack"));
        Assert.True(Shown("TITLESCREEN"));
        // The money text shows the round's potential payout with a dollar sign. The balance starts
        // at $100, the same base the round-end tests add a payout to.
        Assert.Equal("$" + Game.potentialMoney, Find<Text>("MoneyText").text);
        Assert.Equal("$100", Find<Text>("BalanceText").text);

        // By 1.5 seconds the splash is over, the title music plays and sign-in has finished, so
        // only the sign-out button exists.
        Do("wait 1.5");

        Assert.False(Shown("JalbeVelBlack"));
        Assert.True(Find<AudioSource>("TITLESCREEN").isPlaying);
        Assert.Null(Find("SignInButton"));
        Assert.NotNull(Find("SignOutButton"));
        // The line holds four customers ahead and the player last, five entries named in Unity's
        // duplicate style.
        Assert.Equal(new[] { "PERSON", "PERSON (1)", "PERSON (2)", "PERSON (3)", "PLAYER" }, Teller.pooledInLine.Select(o => o.name));
    }

    [Fact]
    public void AKeyAfterTheSplashStartsTheRoundAndThePlayerSaysReally()
    {
        Do("wait 1.5", "key space");
        // A key press right after the splash only starts the black fade. Movement stays locked
        // until the round begins within the next 0.35 seconds.
        Assert.True(Find<Animator>("BLACK").GetBool("PlayAnim"));
        Assert.False(PlayerController.canMove);

        Do("wait 0.35");

        Assert.True(GameManager.inGame && PlayerController.canMove);
        Assert.False(Shown("TITLESCREEN"));
        Assert.True(Find<AudioSource>("HourHand").isPlaying);
        Assert.Equal("ahhreally", Find<AudioSource>("PLAYER").clip.name);
        Assert.True(Find<AudioSource>("PLAYER").isPlaying);
    }

    [Fact]
    public void TapsDuringTheSplashOrWithOptionsOpenDoNotStartTheRound()
    {
        // A tap during the first 1.5 seconds (the splash) is ignored, and so is a tap while
        // options are open. Only after Back and a short wait does a tap start the round.
        Do("tap", "wait 1.5");
        Assert.False(GameManager.inGame);

        Do("press OptionsButton", "tap", "wait 1");
        Assert.False(GameManager.inGame);
        Assert.False(Find<Animator>("BLACK").GetBool("PlayAnim"));

        Do("press BackButton", "wait 0.3", "tap", "wait 0.5");
        Assert.True(GameManager.inGame);
    }

    [Fact]
    public void PauseStopsTheClockAndShowsTheStreakUntilPIsPressed()
    {
        StartRound();
        Do("press PauseButton");
        // Payout and minute-hand angle are taken after pausing. Over 3 seconds at timeScale 0
        // neither may change.
        int money = Game.potentialMoney;
        float minuteHand = Find("MinuteHand").transform.eulerAngles.z;

        Do("wait 3");

        // A fresh launch counts as a 1-day streak in the pause text.
        Assert.Contains("paused (1 day streak!)", Play.Screen());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Game.pauseOn, Find<Image>("PauseButton").sprite);
        Assert.Equal(money, Game.potentialMoney);
        Assert.Equal(minuteHand, Find("MinuteHand").transform.eulerAngles.z);

        // The P key resumes, and after 3 more seconds the payout has dropped below the paused
        // value, so the clock runs again.
        Do("key p", "wait 3");

        Assert.False(GameManager.gamePaused);
        Assert.False(Shown("StreakTotalText"));
        Assert.True(Game.potentialMoney < money);
    }

    [Fact]
    public void WhilePausedATapOrArrowResumes()
    {
        StartRound();
        Do("key escape");
        Assert.True(GameManager.gamePaused);
        Do("tap 100 100");
        Assert.False(GameManager.gamePaused);
        // The right arrow resumes as a tap does, and timeScale returns to 1.
        Do("press PauseButton", "right");
        Assert.False(GameManager.gamePaused);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheAudioButtonTurnsSoundOffAndOn()
    {
        // The audio button toggles AudioListener.volume between 0 and 1 along with its sprite.
        Do("press AudioButton");
        Assert.False(GameManager.soundOn);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(Game.audioOff, Find<Image>("AudioButton").sprite);

        Do("press AudioButton");
        Assert.True(GameManager.soundOn);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void OptionsOpenAndCloseAndSignOutAndInAgain()
    {
        Do("wait 1.5", "press OptionsButton");
        Assert.Contains("options", Play.Screen());
        Assert.False(Shown("TITLESCREEN"));

        Do("press SignOutButton");
        Assert.NotNull(Find("SignInButton"));
        Assert.Null(Find("SignOutButton"));
        Do("press SignInButton");
        Assert.Null(Find("SignInButton"));

        Do("press BackButton");
        Assert.DoesNotContain("options", Play.Screen());
        Assert.True(Shown("TITLESCREEN"));
    }

    [Fact]
    public void ARefusedSignInLeavesTheSignInButtonAndScoresAreNotKept()
    {
        // The platform refuses authentication from launch, so the sign-in button stays and the
        // round end below reports no score and sets no leaderboard flag.
        GooglePlayGames.PlayGamesPlatform.Instance.refuseSignIn = true;
        Do("wait 1.5");
        Assert.NotNull(Find("SignInButton"));
        Assert.Null(Find("SignOutButton"));

        Game.DoEndShit();
        Do("wait 1.5");

        Assert.Empty(GooglePlayGames.PlayGamesPlatform.Instance.scores);
        Assert.False(GameManager.showLeaderboard);
    }

    [Fact]
    public void TheQuitButtonEndsTheProgram()
    {
        Do("press QuitButton");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheCameraFollowsThePlayerWithinItsBounds()
    {
        StartRound();
        Do("wait 2");
        // The camera starts at x 2 and moves with the player. After six left moves it has left 2
        // but stops at -1 at the lowest.
        Assert.Equal(2f, Find("Main Camera").transform.position.x);

        for (int i = 0; i < 6; i++) Do("left", "wait 0.2");

        float x = Find("Main Camera").transform.position.x;
        Assert.InRange(x, -1f, 1.99f);
    }
}
