/*
 * Tests robbers: their entry by rope from the roof or through the window with matching sounds and
 * particles, the theft after five seconds at the counter, punches that knock them down for money,
 * and their reuse from the pool. Robbers are found afresh on each poll with FindObjectsOfType.
 * WaitForRobber polls until one meets a condition and returns it, or fails the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobberTests : GameTest
{
    static BadguyController[] Robbers => Object.FindObjectsOfType<BadguyController>();

    static BadguyController WaitForRobber(System.Func<BadguyController, bool> condition, float seconds)
    {
        BadguyController found = null;
        // The assignment inside the lambda keeps the robber that matched on the last poll. The
        // assert fails if none matches within the given seconds.
        Assert.True(WaitFor(() => (found = Robbers.FirstOrDefault(condition)) != null, seconds));
        return found;
    }

    /// <summary>
    /// A robber at x 4.5 or beyond counts as standing at the counter.
    /// </summary>
    static bool AtCounter(BadguyController b) => b.transform.position.x >= 4.5f;

    [Fact]
    public void ARobberLeftAtTheCounterFiveSecondsStealsTheMoneyAndTheRoundIsLost()
    {
        StartRound();
        BadguyController robber = WaitForRobber(AtCounter, 20f);
        Assert.True(TellerScript.badguyInRange);

        // Checks at 4.8 and 5.2 seconds bracket the five-second limit with 0.2 seconds on each
        // side.
        Do("wait 4.8");
        Assert.False(GameManager.lost);
        Do("wait 0.4");

        Assert.True(GameManager.lost);
        Assert.True(robber.anim.GetBool("Bag"));
        // After the theft the spawner stops, so no robber follows the lost round.
        Assert.False(Find<SpawnerScript>("_SCENE").canSpawn);
    }

    [Fact]
    public void RobbersComeDownARopeWithClimbingSoundsOrThroughTheWindow()
    {
        StartRound();
        // A robber higher than y 3 is still coming down from the roof. A rope must hang at its x,
        // and its voice moves on to the rope-slide clip within 0.45 seconds.
        BadguyController roof = WaitForRobber(b => b.transform.position.y > 3f, 10f);
        AudioSource voice = roof.GetComponent<AudioSource>();
        Assert.Equal("roofrobbers", voice.clip.name);
        Assert.Contains(Object.FindObjectsOfType<RopeScript>(), r => r.transform.position.x == roof.transform.position.x);
        Assert.Contains(Object.FindObjectsOfType<HitParticleScript>(), p => p.name == "Roof Particle System(Clone)");
        Do("wait 0.45");
        Assert.Equal("roof_niggahs_rope_slidez", voice.clip.name);
        Assert.True(voice.isPlaying);

        // Touching the ground switches the voice to the landing clip and spawns landing particles.
        Assert.True(WaitFor(() => roof.hitGround, 6f));
        Assert.Equal("roof_niggahs_landing", voice.clip.name);
        Assert.Contains(Object.FindObjectsOfType<HitParticleScript>(), p => p.name == "land(Clone)");

        // A robber left of x -4.4 came in through the window, with a break-in clip and glass
        // particles.
        BadguyController window = WaitForRobber(b => b.transform.position.x < -4.4f, 20f);
        Assert.StartsWith("robber break in", window.GetComponent<AudioSource>().clip.name);
        Assert.Contains(Object.FindObjectsOfType<HitParticleScript>(), p => p.name == "Glass Particle System(Clone)");
    }

    [Fact]
    public void ARobberSaysPutDaMoneyAtTheCounter()
    {
        StartRound();
        BadguyController robber = WaitForRobber(AtCounter, 20f);
        Do("wait 0.1");
        Assert.Equal("Robber1", robber.GetComponent<AudioSource>().clip.name);
        Assert.True(robber.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TwoPunchesKnockARobberDownForTwoToFourTimesOnePlusTheDifficultyEach()
    {
        StartRound();
        // At difficulty 1 each clock tick drains 1 + 1 = 2. Adding back 2 per tick passed in the
        // 0.1-second wait isolates the punch reward, which must be 2, 3 or 4 times 2, so 4, 6 or
        // 8.
        GameManager.difficulty = 1;
        BadguyController robber = WaitForRobber(AtCounter, 20f);

        // Up to 40 punches, 0.1 seconds apart, until the robber is dead. A punch that leaves
        // health unchanged is skipped.
        for (int i = 0; i < 40 && !robber.dead; i++)
        {
            int health = Get<int>(robber, "health"), money = Game.potentialMoney, minutes = Get<int>(Game, "minutes");
            Do("right", "wait 0.1");
            if (Get<int>(robber, "health") == health) continue;

            int reward = Game.potentialMoney - money + 2 * ((Get<int>(Game, "minutes") - minutes + 12) % 12);
            Assert.Contains(reward, new[] { 4, 6, 8 });
            Assert.StartsWith("attak", Find<AudioSource>("PLAYER").clip.name);
            Assert.StartsWith("punch", Find<AudioSource>("playerSPRITE").clip.name);
            Assert.Contains(Object.FindObjectsOfType<HitParticleScript>(), p => p.name == "Dollar Particle System(Clone)");
            Assert.Contains(Object.FindObjectsOfType<HitParticleScript>(), p => p.name == "hit(Clone)");
        }

        Assert.True(robber.dead);
        Assert.False(TellerScript.badguyInRange);
        // Within 1.1 seconds of dying the robber is deactivated and is the next robber the pool
        // hands out.
        Do("wait 1.1");
        Assert.False(robber.gameObject.activeSelf);
        Assert.Same(robber.gameObject, PoolScript.current.GetPooledBadguy());
    }

    [Fact]
    public void ARobberReusedFromThePoolStandsFiveSecondsAtTheCounterAgain()
    {
        // The scene is reloaded first, and the pool must already hold a robber before the round
        // starts.
        Host.LoadScene("TestScene1");
        Assert.NotNull(PoolScript.current.GetPooledBadguy());
        StartRound();
        BadguyController robber = WaitForRobber(AtCounter, 20f);
        NoRobbers();
        Do("wait 3");
        // Health set to 0 kills the robber without punches. Every other robber is then
        // deactivated, so the spawn below must bring this one back.
        Set(robber, "health", 0);
        Do("wait 1.1");
        foreach (BadguyController other in Robbers) other.gameObject.SetActive(false);

        Find<SpawnerScript>("_SCENE").SpawnFirstBadguy();
        Do("wait 2.1");
        Assert.True(robber.gameObject.activeSelf);
        Assert.True(WaitFor(() => AtCounter(robber), 10f));

        // The same 4.8- and 5.2-second bracket shows the counter timer starts over for a reused
        // robber.
        Do("wait 4.8");
        Assert.False(GameManager.lost);
        Do("wait 0.4");
        Assert.True(GameManager.lost);

        Assert.True(WaitFor(() => !robber.gameObject.activeSelf, 6f));
        Find<SpawnerScript>("_SCENE").SpawnFirstBadguy();
        Do("wait 2.1");
        // A robber that left with the bag comes back from the pool without it.
        Assert.False(robber.anim.GetBool("Bag"));
        Assert.True(WaitFor(() => AtCounter(robber), 10f));
    }
}
