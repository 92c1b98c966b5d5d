/*
 * Drives tutorial rounds through the game test harness, starting from zero saved money, and checks
 * the tap prompts, getting in line, the robber chase, completion, the held payout, the ignored
 * pause and the replay button. Each test starts a round, sends input through Do, and reads
 * tutorial state back from the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
    public TutorialTests() : base(savedMoney: 0) { }

    /// <summary>
    /// Looked up again on each access, so it refers to the script on the current _SCENE object.
    /// </summary>
    static TutorialScript Tutorial => Find<TutorialScript>("_SCENE");

    [Fact]
    public void ANewPlayerLearnsToTapStayInLineAndStopTheRobber()
    {
        StartRound();
        Assert.Contains("prompts: TAP | TAP", Play.Screen());
        Assert.False(Find<Button>("TutorialButton").interactable);

        Assert.Contains(" IN LINE", Do("left", "left", "left", "right", "right", "right", "wait 0.1"));
        Assert.Contains(Object.FindObjectsOfType<NPCController>(), n => n.name == "NPC(Clone)");

        Assert.True(WaitFor(() => Find<Text>("TextLine").text == "STOP THE ROBBER", 6f));
        Assert.True(Tutorial.followBadguy.tutBadguy);
        // Steers toward the robber's x position, at most 60 steps of 0.2 seconds, until
        // inLineTimer runs out.
        for (int i = 0; i < 60 && Tutorial.inLineTimer > 0f; i++)
        {
            Do(Tutorial.followBadguy.transform.position.x < Player.transform.position.x ? "left" : "right", "wait 0.2");
        }
        Assert.Equal("GET IN LINE", Find<Text>("TextLine").text);

        Assert.True(WaitFor(() => GameManager.doneTutorial, 6f));
        Assert.True(Find<Animator>("BoxPause").GetBool("Show"));
        Assert.True(Find<Button>("TutorialButton").interactable);
        Assert.False(Find<Text>("TextLine").enabled);
    }

    [Fact]
    public void TapsCountDownByOneThenTwoAndFadeThePrompt()
    {
        StartRound();
        int[] left = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Do("left");
            left[i] = Tutorial.tapsL;
        }
        // Taps start at 4, as the untouched tapsR shows: the first tap leaves 3, the second 2, and
        // the third drops by two to 0.
        Assert.Equal(new[] { 3, 2, 0 }, left);
        Do("wait 0.1");
        Assert.Equal(0f, Find<Image>("BoxL").color.a);
        Assert.Equal(4, Tutorial.tapsR);
        Assert.Equal(1f, Find<Image>("BoxR").color.a);
    }

    [Fact]
    public void BeforeTheTutorialIsDoneThePayoutHoldsAndPauseDoesNothing()
    {
        StartRound();
        int money = Game.potentialMoney;
        // Three seconds is long enough for a payout change to appear, yet potentialMoney must stay
        // the same.
        Do("press PauseButton", "wait 3");
        Assert.False(GameManager.gamePaused);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(money, Game.potentialMoney);
    }

    [Fact]
    public void TheTutorialButtonReplaysTheTutorial()
    {
        // Marks the tutorial done and enables the button before the round, so the press below is
        // accepted.
        GameManager.doneTutorial = true;
        Find<Button>("TutorialButton").interactable = true;
        StartRound();
        Do("left", "right", "wait 2");

        Do("press TutorialButton");

        Assert.False(GameManager.doneTutorial);
        Assert.False(Find<Button>("TutorialButton").interactable);
        Assert.Contains("prompts: TAP | TAP", Play.Screen());
        Do("left");
        Assert.Equal(3, Tutorial.tapsL);
    }
}
