// One test a job of the game, played through the scenes as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void MenuOffersResumeOnlyWithASaveAndLoadsTheGame()
    {
        Assert.Null(find("Resume"));
        click("NewGame");
        // Seven columns of 1 to 7 cards hold 1+2+...+7 = 28 cards.
        Assert.Equal(28, Enumerable.Range(1, 7).Sum(i => cards("Lower" + i).Length));

        GameStateHandler.saveGameState(state(new[] { "H13" }));
        // Reloading the menu scene lets it see the save just written, so Resume appears.
        load(0);
        click("Resume");
        Assert.Equal(13, Assert.Single(cards("Lower1")).cardNumber);
    }

    [Fact]
    public void MenuQuitAndEscapeEndTheRun()
    {
        click("Quit");
        Assert.True(Player.quit);

        Player.quit = false;
        load(0);
        Player.Press(KeyCode.Escape);
        Player.Step();
        Assert.True(Player.quit);
    }

    [Fact]
    public void NewGameDealsSevenColumnsWithOnlyTheLastCardFaceUp()
    {
        click("NewGame");
        for (int i = 1; i <= 7; i++)
        {
            CardProperties[] column = cards("Lower" + i);
            Assert.Equal(i, column.Length);
            Assert.All(column.Take(i - 1), c => Assert.Equal("Back", c.GetComponent<Image>().sprite.name));
            Assert.False(column[i - 1].isHidden);
            Assert.Equal(column[i - 1].house + column[i - 1].cardNumber, column[i - 1].GetComponent<Image>().sprite.name);
        }
        // 52 - 28 dealt = 24 cards stay in the stock, none drawn yet.
        Assert.Equal(24, game.deck.Count);
        Assert.Empty(cards("DeckCards"));
    }

    [Fact]
    public void ResumeRestoresColumnsRunsFoundationsPileAndStock()
    {
        // A lower-case card is dealt face down; drawn 2 puts C1 and C2 on the pile with C3 left;
        // 65 seconds shows as 01:05.
        resume(state(new[] { "h5 D9 C8 H7", "S13" }, new[] { "H1 H2", "", "", "" }, "C1 C2 C3", 2, 7, 65f));

        Assert.True(card("H5").GetComponent<CardProperties>().isHidden);
        // The hidden H5 is not a parent; the face-up run starts at D9 under the column itself.
        Assert.Equal(find("Lower1").transform, card("D9").transform.parent);
        Assert.Equal(card("D9").transform, card("C8").transform.parent);
        Assert.Equal(card("C8").transform, card("H7").transform.parent);
        Assert.Equal(new[] { "Hearts1", "Hearts2" }, cards("Upper1").Select(c => c.house + c.cardNumber));
        Assert.Equal("UpperSlots", card("H2").tag);
        Assert.Equal(new[] { 1, 2 }, cards("DeckCards").Select(c => c.cardNumber));
        Assert.Equal(3, game.deck.Count);
        Assert.Equal(2, game.deckHandler.currentCard);
        Assert.Equal("Moves : 7", text("Moves"));
        Assert.Equal("Time : 01:05", text("Time"));
    }

    [Fact]
    public void StockDrawsOneCardAClickThenStartsOver()
    {
        click("NewGame");
        // Each of the 24 clicks draws one card; after the last, the stock shows empty.
        for (int i = 1; i <= 24; i++)
        {
            Assert.Equal("Deck", find("Deck").GetComponent<Image>().sprite.name);
            click("Deck");
            Assert.Equal(i, cards("DeckCards").Length);
            Assert.False(cards("DeckCards")[i - 1].isHidden);
        }
        Assert.Equal("DeckEmpty", find("Deck").GetComponent<Image>().sprite.name);

        // The 25th click clears the pile and restores the stock; the 26th draws the first stock
        // card again.
        click("Deck");
        Assert.Empty(cards("DeckCards"));
        Assert.Equal("Deck", find("Deck").GetComponent<Image>().sprite.name);
        click("Deck");
        Assert.Equal(game.deck[0].sprite.name, cards("DeckCards")[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ClickTurnsOverOnlyTheTopFaceDownCard()
    {
        // H4 lies under H5, so only H5 may be turned over.
        resume(state(new[] { "h4 h5" }));

        click(card("H4"));
        Assert.True(card("H4").GetComponent<CardProperties>().isHidden);
        click(card("H5"));
        Assert.False(card("H5").GetComponent<CardProperties>().isHidden);
        Assert.Equal("Hearts5", card("H5").GetComponent<Image>().sprite.name);
        Assert.True(card("H5").GetComponent<DragHandler>().isEnabled);
    }

    [Fact]
    public void DragAndDropFollowsTheRulesAndWrongDropsGoBack()
    {
        resume(state(new[] { "S8", "H7", "", "C13", "D2 D1" }));

        drag("H7", card("S8"));
        Assert.Equal(card("S8").transform, card("H7").transform.parent);
        Assert.Equal(1, game.moves);

        // D1 on H7 is refused, so D1 goes back to its column and exact start position without
        // counting a move.
        Vector3 start = card("D1").transform.position;
        drag("D1", card("H7"));
        Assert.Equal(find("Lower5").transform, card("D1").transform.parent);
        Assert.Equal(start, card("D1").transform.position);
        Assert.Equal(1, game.moves);

        drag("C13", find("Lower3"));
        Assert.Equal(find("Lower3").transform, card("C13").transform.parent);
        drag("D1", find("Upper1"));
        Assert.Equal("UpperSlots", card("D1").tag);
        drag("D2", card("D1"));
        Assert.Equal(card("D1").transform, card("D2").transform.parent);
        // The H7, C13, D1 and D2 drops make 4 moves.
        Assert.Equal(4, game.moves);
    }

    [Fact]
    public void DoubleClickGlidesTheCardToItsPlace()
    {
        resume(state(new[] { "S1", "S8", "H7" }));

        // Two clicks 60 frames apart are not a double click.
        click(card("S1"));
        frames(60);
        click(card("S1"));
        Assert.Null(card("S1").GetComponent<MovementHandler>().targetObj);
        // This click pairs with the one before it, so the glide starts; the move counts only when
        // it lands.
        click(card("S1"));
        Assert.Equal(0, game.moves);
        frames(60);
        Assert.Equal("UpperSlots", card("S1").transform.parent.gameObject.tag);
        Assert.Equal(1, game.moves);

        click(card("H7"));
        click(card("H7"));
        frames(60);
        Assert.Equal(card("S8").transform, card("H7").transform.parent);
        Assert.Equal(2, game.moves);
    }

    [Fact]
    public void TimeAndMovesShowAndTheClockStartsWithTheFirstMove()
    {
        click("NewGame");
        // The clock only runs from the first move, so 120 idle frames leave it at zero.
        frames(120);
        Assert.Equal("Time : 00:00", text("Time"));
        Assert.Equal("Moves : 0", text("Moves"));

        click("Deck");
        frames(125);
        Assert.Equal("Time : 00:02", text("Time"));
        Assert.Equal("Moves : 1", text("Moves"));
    }

    [Fact]
    public void TheLastKingWinsAndStoresTheScore()
    {
        // The winning drag makes 41 moves; 61 seconds is 1 minute 1 second.
        resumeOneKingShort(40, 61f);
        Assert.Null(find("WinPanel"));

        drag("S13", card("S12"));
        Assert.True(game.isWon);
        Assert.NotNull(find("WinPanel"));
        Score score = Assert.Single(game.loadScore());
        Assert.Equal(new[] { 1, 1, 41 }, new[] { score.minutes, score.seconds, score.moves });
    }

    [Fact]
    public void AutoWinShowsOnceNoCardIsFaceDownAndFinishesTheGame()
    {
        // With S13 face down, no auto-win yet; turning it over leaves nothing hidden.
        string[] upper = { suit('S', 11), suit('H', 13), suit('C', 13), suit('D', 12) };
        resume(state(new[] { "s13", "D13" }, upper, "S12"));
        Assert.Null(find("AutoWinButton"));

        click(card("S13"));
        Assert.NotNull(find("AutoWinButton"));
        click("AutoWinButton");
        // The button is switched off, not removed, while the cards glide.
        Assert.False(find("AutoWinButton").GetComponent<Image>().enabled);
        frames(120);
        Assert.True(game.isWon);
        Assert.Equal(13, cards("Upper1").Length);
        Assert.NotNull(find("WinPanel"));

        // The Spades ace went to the Diamonds slot, so the empty Spades slot takes the Diamonds.
        resume(state(new string[0], new[] { "", suit('H', 13), suit('C', 13), suit('S', 13) }, suit('D', 13)));
        click("AutoWinButton");
        frames(480);
        Assert.True(game.isWon);
    }

    [Fact]
    public void GameMenuDealsAgainListsScoresAndExitSaves()
    {
        storeTwoScores();
        click("NewGame");
        click("Deck");
        Player.Press(KeyCode.Escape);
        Player.Step();
        Assert.NotNull(find("Menu"));

        click("NewGame");
        Assert.Equal(0, game.moves);
        Assert.Equal(24, game.deck.Count);
        Assert.Empty(cards("DeckCards"));

        click("HighScore");
        // 59 seconds with 2+1 moves sorts ahead of 65 seconds with 11+1.
        Assert.Equal(new[] { "00:59                  3", "01:05                  12" }, find("Scores").GetComponentsInChildren<Text>().Select(t => t.text));
        // Each second press closes the list; reopening must not duplicate the two rows.
        click("HighScore");
        Assert.Null(find("Scores"));
        click("HighScore");
        Assert.Equal(2, find("Scores").transform.childCount);
        click("HighScore");

        click("Exit");
        Assert.True(Player.quit);
        // Exit saves the game; 24 cards are still in the stock, as one was drawn onto the pile.
        Assert.Equal(24, GameStateHandler.loadGameState().deck.Count);

        load(0);
        click("HighScores");
        Assert.Equal(new[] { "00:59                  3", "01:05                  12" }, find("Scores").GetComponentsInChildren<Text>().Select(t => t.text));
        click("Back");
        Assert.Null(find("Scores"));
    }

    /// <summary>
    /// Two wins stored, the slower one first.
    /// </summary>
    private static void storeTwoScores()
    {
        foreach (float time in new[] { 65f, 59f })
        {
            // Each win adds one move, giving 12 moves at 65 seconds and 3 moves at 59.
            resumeOneKingShort(time > 60f ? 11 : 2, time);
            drag("S13", card("S12"));
        }
        load(0);
    }

    [Fact]
    public void SmallUIScripts()
    {
        GameObject volume = find("Volume");
        volume.GetComponent<ShowSliderValue>().UpdateLabel(0.456f);
        // 0.456 shows as 46%.
        Assert.Equal("46%", volume.GetComponent<Text>().text);

        find("Preview").GetComponent<ChangeColor>().SetRed(0.5f);
        Assert.Equal(new Color(0.5f, 1f, 1f, 1f), find("Preview").GetComponent<Renderer>().material.color);
        find("Lamp").GetComponent<ChangeColor>().SetBlue(0.25f);
        Assert.Equal(new Color(1f, 1f, 0.25f, 1f), find("Lamp").GetComponent<Light>().color);
        click("Preview");
        click("Lamp");
        Assert.NotEqual(new Color(0.5f, 1f, 1f, 1f), find("Preview").GetComponent<Renderer>().material.color);
        Assert.NotEqual(new Color(1f, 1f, 0.25f, 1f), find("Lamp").GetComponent<Light>().color);
        Assert.Equal(1f, find("Lamp").GetComponent<Light>().color.a);

        Assert.Equal(1f, find("Menu").GetComponent<CanvasScaler>().matchWidthOrHeight);
        // A portrait screen makes the canvas match width (0) instead of height (1).
        Screen.width = 1080;
        Screen.height = 1920;
        load(0);
        Assert.Equal(0f, find("Menu").GetComponent<CanvasScaler>().matchWidthOrHeight);
        // Screen is static, so the landscape size is put back.
        Screen.width = 1920;
        Screen.height = 1080;

        Input.mousePosition = new Vector3(5000f, 540f, 0f);
        frames(300);
        Quaternion tilt = find("Window").transform.localRotation;
        // For a turn about y alone, y = sin(angle / 2), so 2·asin(y) gives the angle.
        double degrees = 2 * Math.Asin(tilt.y) * 180 / Math.PI;
        Assert.InRange(degrees, 4.9, 5.0001);
        Assert.Equal(0f, tilt.x, 4);

        click("HighScores");
        Assert.NotNull(find("Scores"));
        click("Back");
        Assert.Null(find("Scores"));
    }
}
