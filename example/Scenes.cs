// The host's part: builds the menu scene (0) and the game scene (1) as their editor data would.
// Sprites are blank placeholders that carry only a name.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes its scene from nothing, since the load has removed every object first.
/// Objects join Player.Objects, and so the printout, in the order they are made here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This order gives the houses the indices 0 to 3, used for card sprite names and for the house
    /// of each upper slot.
    /// </summary>
    private static readonly string[] houses = { "Spades", "Hearts", "Clubs", "Diamonds" };

    /// <summary>
    /// Registers the builders for SceneManager.LoadScene: 0 the menu, 1 the game.
    /// </summary>
    public static void Register()
    {
        // An array index is a build index, so LoadScene(1), passed by the menu's buttons, ends a
        // frame by running buildGame.
        Player.scenes = new Action[] { buildMenu, buildGame };
    }

    private static void buildMenu()
    {
        // The prefab root is made first and is inactive, so the score line under it is never
        // started or printed.
        GameObject scoreLine = makeScoreLine(makePrefabs());
        GameObject menu = make("Menu", null, 960f, 540f);
        Menu_LoadScreenOnClick loader = menu.AddComponent<Menu_LoadScreenOnClick>();
        ApplicationManager applicationManager = menu.AddComponent<ApplicationManager>();
        menu.AddComponent<ExitOnBack>();
        menu.AddComponent<CanvasScaler>();
        menu.AddComponent<CanvasScaleHandler>();

        GameObject resume = make("Resume", menu, 0f, 200f);
        resume.AddComponent<Button>().onClick.AddListener(() => loader.LoadByIndex_Resume(1));
        resume.AddComponent<Menu_Resume>();
        makeButton("NewGame", menu, 0f, 100f).onClick.AddListener(() => loader.LoadByIndex_NewGame(1));
        Button highScores = makeButton("HighScores", menu, 0f, 0f);
        makeButton("Quit", menu, 0f, -100f).onClick.AddListener(applicationManager.Quit);

        GameObject scores = make("Scores", menu, 0f, 0f);
        // Scores starts hidden and Back sits inside it, so clicking Back does nothing until Scores
        // is active. HighScores and Back call ToggleActive on the same toggler.
        scores.SetActive(false);
        ActiveStateToggler toggler = scores.AddComponent<ActiveStateToggler>();
        Menu_HighScore menuHighScore = scores.AddComponent<Menu_HighScore>();
        menuHighScore.prefab = scoreLine;
        Button back = makeButton("Back", scores, 0f, -300f);
        menuHighScore.BackButton = back.gameObject;
        back.onClick.AddListener(toggler.ToggleActive);
        highScores.onClick.AddListener(toggler.ToggleActive);

        GameObject volume = make("Volume", menu, 400f, 0f);
        // Volume has no slider; ShowSliderValue can be driven with the call command on its public
        // methods.
        volume.AddComponent<Text>();
        volume.AddComponent<ShowSliderValue>();
        make("Window", menu, -400f, 0f).AddComponent<TiltWindow>();
        GameObject preview = make("Preview", menu, -400f, -200f);
        preview.AddComponent<Renderer>();
        preview.AddComponent<ChangeColor>();
        GameObject lamp = make("Lamp", menu, -400f, 200f);
        lamp.AddComponent<Light>();
        lamp.AddComponent<ChangeColor>();
    }

    private static void buildGame()
    {
        Sprite[] cardSprites = new Sprite[52];
        // Index i gives house i / 13 and rank i % 13 + 1: i = 14 is "Hearts2" and i = 51 is
        // "Diamonds13".
        for (int i = 0; i < 52; i++)
        {
            cardSprites[i] = makeSprite(houses[i / 13] + (i % 13 + 1));
        }
        GameObject prefabs = makePrefabs();
        // The card prefab is inactive only through the Prefabs root; its own activeSelf is true.
        // So an Instantiate copy, which lands at the scene root, is active and gets Start in a
        // following frame. It carries the field values set below, such as hiddenSprite and
        // isEnabled.
        GameObject card = make("Card", prefabs, 0f, 0f);
        card.tag = "Card";
        card.AddComponent<Image>();
        card.AddComponent<CanvasGroup>();
        card.AddComponent<CardProperties>().hiddenSprite = makeSprite("Back");
        card.AddComponent<DragHandler>();
        card.AddComponent<DropHandler>();
        card.AddComponent<DoubleClickHandler>().isEnabled = true;
        card.AddComponent<MovementHandler>();
        GameObject scoreLine = makeScoreLine(prefabs);

        GameObject root = make("GameController", null, 0f, 0f);
        GameController gameController = root.AddComponent<GameController>();
        root.AddComponent<CanvasScaler>();
        root.AddComponent<CanvasScaleHandler>();
        BackButtonHandler backButtonHandler = root.AddComponent<BackButtonHandler>();

        // Positions are local; with the root at the origin they equal world positions, which is
        // where Drag moves the mouse.
        GameObject deck = make("Deck", root, 1700f, 950f);
        Sprite deckSprite = makeSprite("Deck");
        deck.AddComponent<Image>().sprite = deckSprite;
        DeckHandler deckHandler = deck.AddComponent<DeckHandler>();
        deckHandler.deckSprite = deckSprite;
        deckHandler.lastSprite = makeSprite("DeckEmpty");
        deckHandler.cardPrefab = card;
        // The drawn-card holder is a sibling of Deck under the root, not its child, and the
        // controller is given the same object.
        deckHandler.deckCardHolder = make("DeckCards", root, 1450f, 950f);

        gameController.upperStacks = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Upper slots sit at x = 100, 350, 600 and 850, and lower ones at 100 to 1600 in steps
            // of 250. Upper slot i gets houses[i], so Upper1 is Spades.
            gameController.upperStacks[i] = makeSlot("Upper" + (i + 1), "UpperSlots", root, 100f + i * 250f, 950f);
            gameController.upperStacks[i].GetComponent<CardProperties>().house = houses[i];
        }
        gameController.lowerStacks = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            gameController.lowerStacks[i] = makeSlot("Lower" + (i + 1), "LowerSlots", root, 100f + i * 250f, 700f);
        }

        gameController.gameTime = make("Time", root, 1700f, 100f).AddComponent<Text>();
        gameController.gameMoves = make("Moves", root, 1700f, 50f).AddComponent<Text>();
        GameObject winPanel = make("WinPanel", root, 960f, 540f);
        winPanel.AddComponent<Image>();
        winPanel.AddComponent<Text>().text = "You won";
        winPanel.SetActive(false);
        // The controller receives the inactive AutoWin container, not the button inside it. The
        // button and its label show only once the container is activated.
        GameObject autoWin = make("AutoWin", root, 1700f, 300f);
        autoWin.AddComponent<Image>();
        autoWin.SetActive(false);
        GameObject autoWinButton = make("AutoWinButton", autoWin, 0f, 0f);
        autoWinButton.AddComponent<Image>();
        autoWinButton.AddComponent<Button>();
        autoWinButton.AddComponent<AutowinScript>();
        make("Text", autoWinButton, 0f, 0f).AddComponent<Text>().text = "Auto Win";

        GameObject menu = make("Menu", root, 960f, 540f);
        menu.SetActive(false);
        backButtonHandler.menu = menu;
        makeButton("NewGame", menu, 0f, 100f).gameObject.AddComponent<NewGameClick>();
        makeButton("Exit", menu, 0f, 0f).gameObject.AddComponent<ExitClick>();
        HighScoreScript highScoreScript = makeButton("HighScore", menu, 0f, -100f).gameObject.AddComponent<HighScoreScript>();
        highScoreScript.prefab = scoreLine;
        highScoreScript.scorePanel = make("Scores", menu, 0f, -200f);
        highScoreScript.scorePanel.SetActive(false);

        // The tag is lowercase, and tag lookups compare the string exactly.
        make("Foreground", root, 0f, 0f).tag = "foreground";

        // The builder runs at the end of a frame, so every reference is in place before any Start
        // runs in the next one.
        gameController.cardSprites = cardSprites;
        gameController.cardPrefab = card;
        gameController.deckCardHolder = deckHandler.deckCardHolder;
        gameController.deckHandler = deckHandler;
        gameController.winPanel = winPanel;
        gameController.autoWinButton = autoWin;
    }

    private static GameObject make(string name, GameObject parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            // The parent is joined keeping local values, and the local position is then set either
            // way. A world position is the sum of local positions up the chain.
            obj.transform.SetParent(parent.transform, false);
        }
        obj.transform.localPosition = new Vector3(x, y, 0f);
        return obj;
    }

    private static Button makeButton(string name, GameObject parent, float x, float y)
    {
        return make(name, parent, x, y).AddComponent<Button>();
    }

    private static GameObject makeSlot(string name, string tag, GameObject parent, float x, float y)
    {
        GameObject slot = make(name, parent, x, y);
        slot.tag = tag;
        slot.AddComponent<Image>().sprite = makeSprite("Slot");
        slot.AddComponent<CardProperties>();
        slot.AddComponent<DropHandler>();
        return slot;
    }

    /// <summary>
    /// Prefabs sit under an inactive root, so they never start.
    /// </summary>
    private static GameObject makePrefabs()
    {
        // A fresh prefab root is made per build, because each load removes the previous one.
        GameObject prefabs = make("Prefabs", null, 0f, 0f);
        prefabs.SetActive(false);
        return prefabs;
    }

    private static GameObject makeScoreLine(GameObject prefabs)
    {
        GameObject scoreLine = make("ScoreLine", prefabs, 0f, 0f);
        scoreLine.AddComponent<Text>();
        return scoreLine;
    }

    private static Sprite makeSprite(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }
}
