/*
 * Tests the customer line during a round: the player's moves and punches, the payout draining per
 * clock tick, serving the front customer, newcomers joining the back, the spawn cap, cutting in,
 * and customers reused from the pool. The line is read from Teller.pooledInLine. The tests treat
 * index 0 as the front and the last entry as the back, with each posInLine equal to its index,
 * while a served customer gets 50. Helpers shared by the tests read the player's x and wait for
 * the first spawned customer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QueueTests : GameTest
{
    static float X => Player.transform.position.x;

    // A quiet round until the first new customer has joined the back of the line.
    static GameObject NewCustomerAtTheBack()
    {
        StartRound();
        NoRobbers();
        // Spawned customers carry Unity's clone name for the NPC prefab, so the first one reaching
        // the back marks a new arrival. The wait is up to 25 seconds.
        Assert.True(WaitFor(() => Teller.pooledInLine.Last().name == "NPC(Clone)", 25f));
        return Teller.pooledInLine.Last();
    }

    [Fact]
    public void ArrowsAndTapsMoveThePlayerWithPunchesThenBackToTheSlot()
    {
        StartRound();
        // The player's x at round start is their place in line. Every later position is measured
        // from it.
        float slot = X;
        BoxCollider punchLeft = Find<BoxCollider>("punch_LEFT"), punchRight = Find<BoxCollider>("punch_RIGHT");

        // A left move enables only the left punch collider. By 0.3 seconds it is off again and the
        // player is more than 0.2 left of the slot.
        Do("left");
        Assert.True(punchLeft.enabled);
        Assert.False(punchRight.enabled);
        Do("wait 0.3");
        Assert.False(punchLeft.enabled);
        Assert.True(X < slot - 0.2f);

        // A tap at x 700 on the 800-wide screen falls in the right half, so it punches right.
        Do("tap 700 200");
        Assert.True(punchRight.enabled);
        Do("right", "wait 0.6");
        Assert.True(X > slot);
        Assert.True(Player.transform.position.y < 0f);

        // Left idle for 3 seconds, the player walks back to within 0.1 of the slot.
        Do("wait 3");
        Assert.InRange(X, slot - 0.1f, slot + 0.1f);
    }

    [Fact]
    public void EachClockTickDrainsOnePlusTheDifficultyFromThePayout()
    {
        StartRound();
        // At difficulty 2 each tick drains 1 + 2 = 3 dollars, so 3 ticks cost 9.
        GameManager.difficulty = 2;
        int money = Game.potentialMoney, minutes = Get<int>(Game, "minutes");

        Do("wait 3.5");

        // The minute counter wraps at 12, so adding 12 before the modulo counts ticks across the
        // wrap. For example, 11 to 2 gives (2 - 11 + 12) % 12 = 3.
        int ticks = (Get<int>(Game, "minutes") - minutes + 12) % 12;
        Assert.Equal(3, ticks);
        Assert.Equal(money - 3 * ticks, Game.potentialMoney);
        Assert.Equal("$" + Game.potentialMoney, Find<Text>("MoneyText").text);
    }

    [Fact]
    public void TheTellerServesTheFrontPersonAndEveryoneMovesUp()
    {
        StartRound();
        NoRobbers();
        GameObject front = Find("PERSON");

        // Serving the front person drops the line from five entries to four, within 13 seconds.
        Assert.True(WaitFor(() => Teller.pooledInLine.Count == 4, 13f));

        Assert.Equal(50, front.GetComponent<NPCController>().posInLine);
        Assert.True(Find<Animator>("NextImage").GetBool("PlayAnim"));
        Assert.StartsWith("yeah", Find<AudioSource>("PLAYER").clip.name);
        Assert.False(Find<SpriteRenderer>("CHEQUE").enabled);
        // Three seconds later everyone has moved up. The player goes from index 4 to 3 and the
        // second customer to 0, and the cheque is shown.
        Do("wait 3");
        Assert.Equal(3f, Player.posInLine);
        Assert.Equal(0, Find<NPCController>("PERSON (1)").posInLine);
        Assert.True(Find<SpriteRenderer>("CHEQUE").enabled);
    }

    [Fact]
    public void ANewCustomerWalksInAndJoinsTheBack()
    {
        NewCustomerAtTheBack();

        Do("wait 3");
        NPCController npc = Teller.pooledInLine.Last().GetComponent<NPCController>();
        // The newcomer takes the last index and stands left of the player, since the back of the
        // line lies to the left.
        Assert.Equal(Teller.pooledInLine.Count - 1, npc.posInLine);
        Assert.True(npc.transform.position.x < X);
    }

    [Fact]
    public void NoCustomerSpawnsWithNineInLine()
    {
        StartRound();
        NoRobbers();
        // Adding the same customer four times raises the count from five to nine. With nine in
        // line, no clone may appear within 12 seconds.
        for (int i = 0; i < 4; i++) Teller.pooledInLine.Add(Find("PERSON (3)"));

        Do("wait 12");

        Assert.DoesNotContain(Object.FindObjectsOfType<NPCController>(), n => n.name == "NPC(Clone)");
    }

    [Fact]
    public void WhileThePlayerKeepsMovingTheCustomerBehindCutsInAndThePlayerGoesToTheBack()
    {
        NewCustomerAtTheBack();
        Do("wait 3");
        NPCController behind = Teller.pooledInLine.Last().GetComponent<NPCController>();

        bool warned = false;
        // The first loop waits up to 10 seconds for the customer behind to set behindBlasto. The
        // second keeps the player moving left and right for up to 10 more seconds while it stays
        // set, noting whether the warning indicator ever lit.
        for (int i = 0; i < 40 && !behind.behindBlasto; i++) Do("wait 0.25");
        for (int i = 0; i < 40 && behind.behindBlasto; i++)
        {
            Do(i % 2 == 0 ? "left" : "right", "wait 0.25");
            warned |= Find<Image>("IndicatorImage").enabled;
        }
        Do("wait 0.2");

        Assert.True(warned);
        Assert.True(Teller.pooledInLine.IndexOf(behind.gameObject) < Teller.pooledInLine.IndexOf(Player.gameObject));
    }

    [Fact]
    public void ACustomerServedAndPooledJoinsTheLineAgainWhenSpawnedAnew()
    {
        GameObject npc = NewCustomerAtTheBack();
        // Setting posInLine to 50 and removing the customer from the list act as a served customer
        // leaving. It must deactivate within 15 seconds.
        npc.GetComponent<NPCController>().posInLine = 50;
        Teller.pooledInLine.Remove(npc);
        Assert.True(WaitFor(() => !npc.activeSelf, 15f));

        // The spawn reactivates this same object, so the spawner reuses the pooled customer, and
        // it must rejoin the line within 12 seconds.
        Find<SpawnerScript>("_SCENE").SpawnNPC();

        Assert.True(npc.activeSelf);
        Assert.True(WaitFor(() => Teller.pooledInLine.Contains(npc), 12f));
    }

    [Fact]
    public void ACutInRightAfterTheTellerServesMovesOnlyThePlayerToTheBack()
    {
        NPCController behind = NewCustomerAtTheBack().GetComponent<NPCController>();
        Assert.True(WaitFor(() => behind.behindBlasto, 10f));
        // A move-up timer of 0.39 and a teller timer of 0.01 make the serve and the cut-in fall in
        // the same 0.5-second window. The player must end up exactly once in the line, at the
        // back, and the customer must stay in it.
        behind.moveupTimer = 0.39f;
        Set(Teller, "occupiedTimer", 0.01f);

        Do("left", "wait 0.5");

        Assert.Single(Teller.pooledInLine, o => o == Player.gameObject);
        Assert.Contains(behind.gameObject, Teller.pooledInLine);
        Assert.Same(Player.gameObject, Teller.pooledInLine.Last());
    }
}
