// The rules that the jobs rest on, and the slips mended in them.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void ColourRuleHoldsBothWaysForEachSuit()
    {
        foreach (char upper in "SHCD")
        {
            foreach (char lower in "SHCD")
            {
                // Spades and Clubs are black; otherColour holds when exactly one of the two is
                // black, as S8 with H7.
                bool otherColour = "SC".Contains(upper) != "SC".Contains(lower);
                resume(state(new[] { upper + "8", lower + "7", upper + "5 " + lower + "4" }));
                drag(lower + "7", card(upper + "8"));
                Assert.Equal(otherColour, card(lower + "7").transform.parent == card(upper + "8").transform);
                // The resumed column "upper5 lower4" is nested as a run only when the colours
                // alternate.
                Assert.Equal(otherColour, card(lower + "4").transform.parent == card(upper + "5").transform);
            }
        }
    }

    [Fact]
    public void FoundationTakesOnlyALoneCardOfTheSameSuitOneHigher()
    {
        // D2 has the wrong suit, H2 has S1 on top, and H3 is two above H1.
        resume(state(new[] { "D2", "H2 S1", "H3" }, new[] { "H1", "", "", "" }));

        drag("D2", card("H1"));
        drag("H2", card("H1"));
        drag("H3", card("H1"));
        Assert.Equal(new[] { 1 }, cards("Upper1").Select(c => c.cardNumber));
        Assert.Equal(0, game.moves);
    }

    [Fact]
    public void DropOnAFoundationCardFollowsOnlyTheFoundationRule()
    {
        // S6 on H7 would pass the column rule, but a foundation card takes only the foundation
        // rule.
        resume(state(new[] { "S6" }, new[] { suit('H', 7), "", "", "" }));

        drag("S6", card("H7"));
        Assert.Equal(find("Lower1").transform, card("S6").transform.parent);
        Assert.Equal("Card", card("S6").tag);
        Assert.Equal(0, game.moves);
    }

    [Fact]
    public void OnlyAKingGoesOntoAnEmptyColumn()
    {
        resume(state(new[] { "", "D12", "H13" }));

        // D12 can find no place either by drag or by double click.
        drag("D12", find("Lower1"));
        Assert.Empty(cards("Lower1"));
        click(card("D12"));
        click(card("D12"));
        frames(60);
        Assert.Equal(find("Lower2").transform, card("D12").transform.parent);

        click(card("H13"));
        click(card("H13"));
        frames(60);
        Assert.Equal("LowerSlots", card("H13").transform.parent.gameObject.tag);
    }

    [Fact]
    public void ScoresAreSortedByMinutesThenSecondsThenMoves()
    {
        // Each pair is seconds and moves before the winning move; 65 seconds and 9 moves stores
        // 1:5:10.
        foreach (float[] win in new[] { new[] { 65f, 9f }, new[] { 70f, 1f }, new[] { 59f, 50f }, new[] { 65f, 3f } })
        {
            resumeOneKingShort((int)win[1], win[0]);
            drag("S13", card("S12"));
        }
        // Moves compare as numbers, so 4 comes before 10.
        Assert.Equal(new[] { "0:59:51", "1:5:4", "1:5:10", "1:10:2" }, game.loadScore().Select(s => s.minutes + ":" + s.seconds + ":" + s.moves));
    }

    [Fact]
    public void StockLeavesOutDrawnCardsThatWerePlayed()
    {
        resume(state(new[] { "S7" }, stock: "H6 C5 D4"));

        click("Deck");
        drag("H6", card("S7"));
        click("Deck");
        // Only C5 and D4 remain; C5 is the one on the pile.
        Assert.Equal(new[] { 5, 4 }, game.deck.Select(c => c.cardNumber));
        Assert.Equal(1, game.deckHandler.currentCard);
        // These draw D4, clear the pile, then draw C5 again.
        click("Deck");
        click("Deck");
        click("Deck");
        Assert.Equal(5, Assert.Single(cards("DeckCards")).cardNumber);
    }

    [Fact]
    public void SaveLeavesOutDrawnCardsThatWerePlayed()
    {
        resume(state(new[] { "S7" }, stock: "H6 C5"));

        click("Deck");
        drag("H6", card("S7"));
        Player.Press(KeyCode.Escape);
        Player.Step();
        click("Exit");
        load(0);
        click("Resume");
        Assert.Empty(cards("DeckCards"));
        Assert.Equal(new[] { 5 }, game.deck.Select(c => c.cardNumber));
        Assert.Equal(new[] { 7, 6 }, cards("Lower1").Select(c => c.cardNumber));
    }

    [Fact]
    public void ResumedPileTakesNoDrops()
    {
        // S6 on H7 fits the colour rule, so only the pile itself refuses the drop.
        resume(state(new[] { "S6" }, stock: "H7 C1", drawn: 1));

        drag("S6", card("H7"));
        Assert.Equal(find("Lower1").transform, card("S6").transform.parent);
    }
}
