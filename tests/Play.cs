// Plays the scenes that example/Scenes.cs builds, through the engine stand-in's frame loop, as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    private static readonly string[] houses = { "Spades", "Hearts", "Clubs", "Diamonds" };
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// A fresh run in its own data folder, in the menu scene.
    /// </summary>
    protected Play()
    {
        Application.persistentDataPath = folder;
        Player.quit = false;
        Time.timeScale = 1f;
        Scenes.Register();
        load(0);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected static void load(int scene)
    {
        SceneManager.LoadScene(scene);
        Player.Step();
    }

    protected static GameObject find(string name)
    {
        return GameObject.Find(name);
    }

    protected static void click(GameObject target)
    {
        Player.Click(target);
        Player.Step();
    }

    protected static void click(string name)
    {
        click(find(name));
    }

    protected static void drag(string cardName, GameObject target)
    {
        Player.Drag(card(cardName), target);
        Player.Step();
    }

    protected static void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame();
        }
    }

    protected static GameController game
    {
        get { return find("GameController").GetComponent<GameController>(); }
    }

    protected static string text(string name)
    {
        return find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// The cards in a stack or the pile, depth-first; the slot itself is left out.
    /// </summary>
    protected static CardProperties[] cards(string stack)
    {
        return find(stack).GetComponentsInChildren<CardProperties>().Where(c => c.cardNumber != 0).ToArray();
    }

    /// <summary>
    /// A card of the scene by its suit's letter and number, as "H7".
    /// </summary>
    protected static GameObject card(string name)
    {
        return Player.Objects.Select(obj => obj.GetComponent<CardProperties>()).First(c => c != null && c.cardNumber == int.Parse(name.Substring(1)) && c.house == house(name[0])).gameObject;
    }

    private static string house(char letter)
    {
        return Array.Find(houses, h => h[0] == char.ToUpper(letter));
    }

    /// <summary>
    /// Cards as "H7 s5": suit letter and number, a lower-case letter for a face-down card.
    /// </summary>
    protected static List<CardData> parse(string cards)
    {
        return cards.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(c => new CardData(int.Parse(c.Substring(1)), house(c[0]), char.IsLower(c[0]))).ToList();
    }

    /// <summary>
    /// A suit from the ace up to a card, as "H1 H2 H3".
    /// </summary>
    protected static string suit(char letter, int top)
    {
        return string.Join(" ", Enumerable.Range(1, top).Select(n => letter + n.ToString()));
    }

    protected static GameState state(string[] lower, string[] upper = null, string stock = "", int drawn = 0, int moves = 0, float time = 0f)
    {
        GameState gameState = new GameState();
        gameState.lowerSlots = lower.Select(parse).ToList();
        gameState.upperSlots = (upper ?? new[] { "", "", "", "" }).Select(parse).ToList();
        gameState.deck = parse(stock);
        gameState.currentDeckCard = drawn;
        gameState.moves = moves;
        gameState.time = time;
        return gameState;
    }

    /// <summary>
    /// Resumes a game whose last move, the king of Spades onto the queen on Upper1, wins it.
    /// </summary>
    protected static void resumeOneKingShort(int moves, float time)
    {
        resume(state(new[] { "S13" }, new[] { suit('S', 12), suit('H', 13), suit('C', 13), suit('D', 13) }, moves: moves, time: time));
    }

    /// <summary>
    /// Saves the state and resumes it from the menu, as the menu's Resume does.
    /// </summary>
    protected static void resume(GameState gameState)
    {
        GameStateHandler.saveGameState(gameState);
        load(0);
        click("Resume");
    }
}
