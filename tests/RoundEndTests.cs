/*
 * Tests the end of a round: the win and lose screens with their voice lines, the saved total and
 * leaderboard score, the streak kept in GameManager.difficulty, retry and next day, how often ads
 * appear, and the purchase that removes them. Win plays a quiet round until the cheque is cashed
 * and returns the payout. Output captures console text during an action, so the tests can check
 * messages printed by buttons and the purchaser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class RoundEndTests : GameTest
{
    /// <summary>
    /// Win and lose voice clips the player may say. Either list is accepted, since the clip varies.
    /// </summary>
    static readonly string[] WinLines = { "heyimawinner", "iguessmyboss", "imawinner", "mybosswaswrong", "mybosswaswrong2", "mybosswaswrong3" };
    static readonly string[] LoseLines = { "imaloser", "imaloser2", "goesselfesteem", "goesselfesteem2", "goesselfesteem3" };

    static int Win()
    {
        StartRound();
        NoRobbers();
        // Up to 70 seconds are allowed for the cheque. The payout read at that moment is the
        // amount the saved total must grow by.
        Assert.True(WaitFor(() => GameManager.chequeCashed, 70f));
        return Game.potentialMoney;
    }

    /// <summary>
    /// Console.Out, or Console.Error when errors is set, goes to a StringWriter during the action.
    /// The finally block restores the old writer even if the action throws, so later output is not
    /// lost.
    /// </summary>
    static string Output(Action action, bool errors = false)
    {
        StringWriter writer = new StringWriter();
        TextWriter old = errors ? Console.Error : Console.Out;
        if (errors) Console.SetError(writer); else Console.SetOut(writer);
        try { action(); } finally { if (errors) Console.SetError(old); else Console.SetOut(old); }
        return writer.ToString();
    }

    [Fact]
    public void ServedAtTheFrontThePlayerWinsAndThePayoutIsSavedAndScored()
    {
        int payout = Win();
        Assert.True(Shown("WIN SCREEN"));
        // A win raises the streak from 0 to 1.
        Assert.Equal(1, GameManager.difficulty);

        Do("wait 1.3");

        // The saved total is the starting 100 plus the payout. For example, a payout of 80 gives
        // 180, both in PlayerPrefs and on the leaderboard.
        Assert.Equal(100 + payout, PlayerPrefs.GetInt("TotalMoney"));
        Assert.Equal(100 + payout, PlayGamesPlatform.Instance.scores[GPGSIds.leaderboard_total_money_leaderboard]);
        Assert.Contains(Find<AudioSource>("PLAYER").clip.name, WinLines);
        Assert.NotNull(Find("GoNextWeekButton"));
        Do("wait 2");
        // Two seconds later the total has counted up to the new sum and the plus amount down to 0.
        Assert.Equal((100 + payout).ToString(), Find<Text>("TotalMoneyText").text);
        Assert.Equal("0", Find<Text>("PlusMoneyText").text);
    }

    [Fact]
    public void NextWeekKeepsTheStreakStartsByItselfAndOpensTheLeaderboard()
    {
        int saved = 100 + Win();
        Do("wait 1.5", "press GoNextWeekButton", "wait 0.1");

        // Going to the next week keeps the streak at 1, and the balance shows the saved total. The
        // leaderboard button prints the board id and that score.
        Assert.Equal(1, GameManager.difficulty);
        Assert.Equal("$" + saved, Find<Text>("BalanceText").text);
        Assert.NotNull(Find("LeaderboardButton"));
        Assert.Contains(GPGSIds.leaderboard_total_money_leaderboard + ": " + saved, Output(() => Do("press LeaderboardButton")));
        // Within 1.2 seconds the next round starts on its own, without the title screen.
        Do("wait 1.2");
        Assert.True(GameManager.inGame && PlayerController.canMove);
        Assert.False(Shown("TITLESCREEN"));
    }

    [Theory]
    [InlineData("RetryButton")]
    [InlineData("NextDayButton")]
    public void RetryAndNextDayClearTheStreakAndBringBackTheTitle(string button)
    {
        // Retry is pressed from the pause screen, next day without a pause.
        string pause = button == "RetryButton" ? "press PauseButton" : "wait 0";
        StartRound();
        Game.LoseGame();
        // After the loss the test checks that the title returns and a fresh round is playable,
        // then wins once so the streak is 1 before the second press.
        Do("wait 2.5", pause, "press " + button, "wait 1.5");
        Assert.True(Shown("TITLESCREEN"));
        Assert.False(GameManager.inGame);

        float x = Player.transform.position.x;
        Do("key space", "wait 0.5", "left", "wait 0.3");
        Assert.True(Player.transform.position.x < x - 0.2f);
        NoRobbers();
        Assert.True(WaitFor(() => GameManager.chequeCashed, 70f));
        Assert.Equal(1, GameManager.difficulty);

        Do("wait 1.5", pause, "press " + button, "wait 1.5");
        // Retry or next day after a win drops the streak back to 0.
        Assert.Equal(0, GameManager.difficulty);
        Assert.True(Shown("TITLESCREEN"));
    }

    [Fact]
    public void ALostRoundShowsTheLoseScreenAndVoiceThenTheNextWeekButton()
    {
        StartRound();
        Game.LoseGame();
        // A loss resets the streak and locks movement at once. The lose screen and then the
        // next-week button follow, 2.55 seconds after the loss in all.
        Assert.Equal(0, GameManager.difficulty);
        Assert.False(PlayerController.canMove);
        Do("wait 1.05");
        Assert.True(Shown("LOSE SCREEN"));
        Assert.Null(Find("GoNextWeekButton"));

        Do("wait 1");
        Assert.Contains(Find<AudioSource>("PLAYER").clip.name, LoseLines);
        // The first loss shows no ad.
        Assert.Equal(0, Advertisement.shown);
        Do("wait 0.5");
        Assert.NotNull(Find("GoNextWeekButton"));
    }

    [Fact]
    public void TheFirstAdComesOnTheSecondLossThenEveryOneOrTwoLossesAndNoneOnceAdsAreRemoved()
    {
        StartRound();
        List<int> gaps = new List<int>();
        int losses = 0;
        // Over 12 losses, each gap counts the losses since the previous ad. For example, ads after
        // losses 2, 3 and 5 give gaps 2, 1 and 2.
        for (int i = 0; i < 12; i++)
        {
            int shown = Advertisement.shown;
            Game.LoseGame();
            Do("wait 2.5");
            losses++;
            if (Advertisement.shown == shown) continue;
            gaps.Add(losses);
            losses = 0;
        }
        Assert.Equal(2, gaps[0]);
        Assert.All(gaps, g => Assert.InRange(g, 1, 2));
        Assert.Contains(1, gaps.Skip(1));
        Assert.Contains(2, gaps.Skip(1));

        // After a paid donation, three more losses add no ads, so the ad count still equals the
        // number of gaps.
        UnityPurchasing.paid = true;
        Do("press DonateButton");
        for (int i = 0; i < 3; i++)
        {
            Game.LoseGame();
            Do("wait 2.5");
        }
        Assert.Equal(gaps.Count, Advertisement.shown);
    }

    [Fact]
    public void APaidDonationRemovesTheAdsForThisAndLaterLaunches()
    {
        UnityPurchasing.paid = true;
        // The donate button is reached from options after a retry. Success stores HideAds in
        // PlayerPrefs and disables the button, and both survive another retry.
        Do("press RetryButton", "wait 0.1", "press OptionsButton", "press DonateButton");

        Assert.False(Game.showAds);
        Assert.True(PlayerPrefs.HasKey("HideAds"));
        Assert.False(Find<Button>("DonateButton").interactable);
        Assert.Equal("Thank You.", Find<Text>("DonateWordsText").text);

        Do("press RetryButton");
        Assert.False(Game.showAds);
        Assert.False(Find<Button>("DonateButton").interactable);
    }

    [Fact]
    public void AnUnpaidPurchaseARestoreOffApplePlatformsOrAProductNeverAddedLeavesTheAdsOn()
    {
        Do("press DonateButton");
        Assert.True(Game.showAds);
        Assert.False(PlayerPrefs.HasKey("HideAds"));
        Assert.True(Find<Button>("DonateButton").interactable);

        // Restoring is refused here because the stub platform is always Linux.
        Assert.Contains("Not supported on this platform", Output(() => Do("press RestoreButton"), errors: true));

        UnityPurchasing.paid = true;
        // Buying directly, without the product being added, prints an error and leaves ads on even
        // when payment would succeed.
        Assert.Contains("Not purchasing product", Output(() => Find<Purchaser>("_SCENE").BuyConsumable(), errors: true));
        Assert.True(Game.showAds);
    }

    [Fact]
    public void AButtonThatIsNotInteractableOrNotShownDoesNothing()
    {
        GameManager game = Game;
        // Neither press has an effect. The next-week button is not shown, so the scene is not
        // reloaded: doneTutorial is still true and Game is the same object.
        Find<Button>("TutorialButton").interactable = false;
        Do("press TutorialButton", "press GoNextWeekButton");
        Assert.True(GameManager.doneTutorial);
        Assert.Same(game, Game);
    }
}
