/*
 * Runs a solitaire game: it deals a shuffled 52-card deck into the lower stacks, keeps the rest as
 * the stock, checks and targets card moves, tracks moves and time, detects the win and offers an
 * automatic finish once no lower card is face down. Start either restores a saved GameState or
 * deals a new game through reset. makeMove is the public entry for a completed move; it updates
 * the count, checks the win and stores a score. Cards on the table are prefab instances whose
 * CardProperties carry rank and suit, while the deck list holds CardDetails for the stock, and
 * save and restore convert both to and from CardData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Zero-padded text of the elapsed time, refreshed every Update; storeScore parses these
    /// strings back to ints, so a stored score uses the time last shown.
    /// </summary>
    private string minutes = "00";
    private string seconds = "00";
    /// <summary>
    /// Score file under Application.persistentDataPath; Menu_HighScore reads the same name.
    /// </summary>
    private string fileName = "scores_solitaire.dat";
    /// <summary>
    /// Stock cards as CardDetails; dealing and the auto-finish draw remove entries, and the save
    /// writes the list out in order.
    /// </summary>
    public List<CardDetails> deck;
    /// <summary>
    /// Foundation stacks; isGameWon and autoWin read the top card of each.
    /// </summary>
    public GameObject[] upperStacks;
    /// <summary>
    /// Tableau stacks; stack i is dealt i + 1 cards.
    /// </summary>
    public GameObject[] lowerStacks;
    /// <summary>
    /// Expected in suit blocks of 13 (Spades, Hearts, Clubs, Diamonds), ace to king, so index =
    /// block * 13 + rank - 1.
    /// </summary>
    public Sprite[] cardSprites;
    public GameObject cardPrefab;
    public GameObject deckCardHolder;
    public DeckHandler deckHandler;
    /// <summary>
    /// Count of completed moves; the clock starts only after the first one.
    /// </summary>
    public int moves;
    public Text gameTime;
    public Text gameMoves;
    /// <summary>
    /// Set by isGameWon; while it is true, Update keeps time frozen and the win panel shown.
    /// </summary>
    public bool isWon;
    public GameObject winPanel;
    public GameObject autoWinButton;
    /// <summary>
    /// Elapsed seconds, advanced by scaled delta time, so it stops whenever Time.timeScale is 0.
    /// </summary>
    private float timer;
    /// <summary>
    /// Set when autoWin begins, so Update and makeMove stop showing the auto-win button.
    /// </summary>
    private bool autoWinStarted;

    void Start()
    {
        Debug.Log( PlayerPrefs.HasKey( "Resume" ) );
        GameState gameState = GameStateHandler.loadGameState();
        // Restores only when a save exists and the menu set Resume to 1; any other case deals a
        // fresh game.
        if( gameState != null && PlayerPrefs.HasKey("Resume") && PlayerPrefs.GetInt("Resume") == 1 ) {

            Debug.Log( "Creating Game from older saved game......." );
            createGameFromGameState( gameState );
            // Win and auto-finish state are worked out again from the restored stacks, because
            // neither is saved.
            isWon = isGameWon();
            autoWinStarted = false;
            if( canAutoWin() ) {
                autoWinButton.SetActive( true );
            }

            return;
        }

        deck = new List<CardDetails>();
        initialize();

    }

    // Update is called once per frame
    private void Update() {

        // Runs every frame, so Time.timeScale stays 0 for as long as the game is won and goes back
        // to 1 otherwise.
        if( isWon ) {
            Time.timeScale = 0f;
            winPanel.SetActive( true );
        }
        else {
            Time.timeScale = 1f;
            winPanel.SetActive( false );
        }

        if( canAutoWin() && !autoWinStarted ) {
            autoWinButton.SetActive( true );
        }

        // No time passes before the first move, so an untouched new deal shows 00:00.
        if( moves >= 1 ) {
            timer += Time.deltaTime;
        }

        // Example: a timer of 125.7 gives minutes 02 and seconds 05, shown as Time : 02:05.
        minutes = Mathf.Floor( timer / 60 ).ToString( "00" );
        seconds = Mathf.Floor( timer % 60 ).ToString( "00" );
        gameTime.text = "Time : " + minutes + ":" + seconds;
    }

    private void initialize() {
        reset();
    }

    /// <summary>
    /// Deals a fresh game and clears the counters and UI. generateDeck must run before
    /// generateCards, which draws from the deck, and clearDeckCard sets the DeckHandler draw
    /// position back to 0.
    /// </summary>
    public void reset() {
        generateDeck();
        clearUpperStacks();
        clearLowerStacks();
        generateCards();
        clearDeckCard();
        timer = 0f;
        minutes = "00";
        seconds = "00";
        moves = 0;
        gameMoves.text = "Moves : " + moves;
        winPanel.SetActive( false );
        Time.timeScale = 1f;
        isWon = false;
        autoWinStarted = false;
        autoWinButton.SetActive( false );
        deckHandler.enabled = true;
        foreach( Image image in autoWinButton.GetComponentsInChildren<Image>() ) {
            image.enabled = true;
        }
        foreach( Text text in gameObject.GetComponentsInChildren<Text>() ) {
            text.enabled = true;
        }
        autoWinButton.GetComponent<Image>().enabled = true;
    }


    /// <summary>
    /// Builds the 52 cards in the same order as cardSprites, so the sprite index follows from the
    /// loop counters, then shuffles the list in place.
    /// </summary>
    private void generateDeck() {
        deck = new List<CardDetails>();
        string[] houses = new string[]{ "Spades", "Hearts", "Clubs", "Diamonds" };

        for( int i = 0; i < houses.Length; i++ ) {
            for( int cardNumber = 1; cardNumber <= 13; cardNumber++ ) {
                CardDetails cardDetails = new CardDetails();
                cardDetails.cardNumber = cardNumber;
                cardDetails.house = houses[i];
                cardDetails.isHidden = false;
                // Example: i = 2 (Clubs) with rank 12 gives 2 * 13 + 12 - 1 = 37.
                cardDetails.sprite = cardSprites[( i * 13 ) + cardNumber - 1];
                deck.Add( cardDetails );
            }
        }
        shuffle();
    }
    /// <summary>
    /// Picks a random remaining deck entry, builds a face-down card from the prefab and removes the
    /// entry, so no card is dealt twice.
    /// </summary>
    private GameObject getRandomCard() {
        GameObject card = Instantiate<GameObject>( cardPrefab );
        CardDetails cardDetails = deck[Random.Range( 0, deck.Count )];
        CardProperties props = card.GetComponent<CardProperties>();
        props.isHidden = true;
        props.cardNumber = cardDetails.cardNumber;
        props.house = cardDetails.house;
        props.GetComponent<Image>().sprite = cardDetails.sprite;
        props.cardSprite = cardDetails.sprite;
        deck.Remove( cardDetails );
        return card;
    }
    /// <summary>
    /// Destroys each direct child of every foundation stack; cards nested under those children are
    /// destroyed with them.
    /// </summary>
    private void clearUpperStacks() {
        if( upperStacks.Length > 0 ) {
            foreach( GameObject upperStack in upperStacks ) {
                if( upperStack.transform.childCount > 0 ) {
                    foreach( Transform child in upperStack.transform ) {
                        if( child )
                            Destroy( child.gameObject );
                    }
                }
            }
        }
    }
    private void clearLowerStacks() {
        if( lowerStacks.Length > 0 ) {
            foreach( GameObject lowerStack in lowerStacks ) {
                if( lowerStack.transform.childCount > 0 ) {
                    foreach( Transform child in lowerStack.transform ) {
                        if( child )
                            Destroy( child.gameObject );
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stack row gets row + 1 cards, so n stacks take n(n+1)/2 cards (7 stacks take 28) and the
    /// remainder stays in deck as the stock.
    /// </summary>
    private void generateCards() {
        for( int row = 0; row < lowerStacks.Length; row++ ) {
            GameObject lastCard = null;
            for( int col = 0; col <= row; col++ ) {
                lastCard = getRandomCard();
                lastCard.transform.SetParent( lowerStacks[row].transform, false );
            }
            // Only the last card dealt to each stack is turned face up.
            if( lastCard ) {
                lastCard.GetComponent<CardProperties>().isHidden = false;
            }

        }
    }
    /// <summary>
    /// Empties the drawn-card pile and sets the DeckHandler draw position back to 0.
    /// </summary>
    private void clearDeckCard() {
        if( deckCardHolder.transform.childCount > 0 ) {
            foreach( Transform child in deckCardHolder.transform ) {
                if( child )
                    Destroy( child.gameObject );
            }
        }
        deckHandler.currentCard = 0;
    }

    /// <summary>
    /// Meant to be called once for each completed move. The score is stored on the move that
    /// completes the win, using the time Update last displayed.
    /// </summary>
    public void makeMove() {
        moves += 1;
        gameMoves.text = "Moves : " + moves;
        isWon = isGameWon();
        if( isWon ) {
            storeScore();
        }
        if( canAutoWin() && !autoWinStarted ) {
            autoWinButton.SetActive( true );
        }
    }

    /// <summary>
    /// Returns true only when every foundation holds cards and their top cards include a king of
    /// each of the four suits.
    /// </summary>
    private bool isGameWon() {
        Hashtable isWonCards = new Hashtable();
        isWonCards.Add( "Spades", false );
        isWonCards.Add( "Hearts", false );
        isWonCards.Add( "Clubs", false );
        isWonCards.Add( "Diamonds", false );

        foreach( GameObject upperStack in upperStacks ) {
            if( upperStack.transform.childCount > 0 ) {
                CardProperties[] cardProperties = upperStack.GetComponentsInChildren<CardProperties>();
                // The last component in hierarchy order is taken as the top card.
                CardProperties topCard = cardProperties[cardProperties.Length - 1];
                if( topCard.cardNumber == 13 ) {
                    isWonCards[topCard.house] = true;
                }
            } else {
                // Any empty foundation ends the check at once with false.
                return false;
            }

        }

        foreach( bool value in isWonCards.Values ) {
            if( value == false ) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Makes 52 swaps of two random positions; from and to can be equal, which makes that step
    /// change nothing. The indices require the list to hold exactly 52 entries.
    /// </summary>
    private void shuffle() {
        //randomly swaps a pair of cards in the deck
        for( int i = 0; i < 52; ++i ) {
            int from = Random.Range( 0, 52 );
            int to = Random.Range( 0, 52 );
            CardDetails card = deck[from];
            deck[from] = deck[to];
            deck[to] = card;
        }
    }

    /// <summary>
    /// Sorts ascending by minutes, then seconds, then moves. Example: 1:30 in 80 moves, 1:30 in 60
    /// moves and 1:05 in 90 moves end up as 1:05/90, 1:30/60, 1:30/80.
    /// </summary>
    private static void sortScoreList( List<Score> scoreList ) {
        scoreList.Sort( delegate(Score score1, Score score2) {
            if( score1.minutes < score2.minutes ) {
                return -1;
            }
            else if( score1.minutes == score2.minutes ) {
                if( score1.seconds < score2.seconds ) {
                    return -1;
                }
                else if( score1.seconds == score2.seconds ) {
                    if( score1.moves < score2.moves ) {
                        return -1;
                    } else if( score1.moves == score2.moves ) {
                        return 0;
                    } else {
                        return 1;
                    }
                }
                else {
                    return 1;
                }
            }
            else {
                return 1;
            }
        } );
    }

    /// <summary>
    /// Appends this game's result to the stored list, re-sorts it and writes the whole list back;
    /// FileMode.Create replaces the earlier contents.
    /// </summary>
    private void storeScore() {
        BinaryFormatter bf = new BinaryFormatter();
        Score score = new Score();
        score.minutes = int.Parse( minutes );
        score.seconds = int.Parse( seconds );
        score.moves = moves;
        List<Score> scoreList = loadScore();
        if( scoreList == null ) {
            scoreList = new List<Score>();
        }
        scoreList.Add( score );
        sortScoreList( scoreList );
        using var file = File.Open( Application.persistentDataPath + "/" + fileName, FileMode.Create );
        bf.Serialize( file, scoreList );
        file.Close();
    }

    /// <summary>
    /// Returns null, not an empty list, when no score file exists; storeScore and HighScoreScript
    /// both check for that.
    /// </summary>
    public List<Score> loadScore() {
        BinaryFormatter bf = new BinaryFormatter();

        if( File.Exists( Application.persistentDataPath + "/" + fileName ) ) {
            using var file = File.Open( Application.persistentDataPath + "/" + fileName, FileMode.Open );
            var scoreList = (List<Score>) bf.Deserialize( file );
            file.Close();
            return scoreList;
        }
        return null;
    }

    /// <summary>
    /// Captures the timer, moves, draw position, stock and every stack into a GameState and passes
    /// it to GameStateHandler; ExitClick calls this before quitting.
    /// </summary>
    public void createAndSaveGameStateFromGame() {

        Time.timeScale = 0f;
        // Cards drawn and then played are pruned first, so the saved stock holds only the stock.
        deckHandler.reCreateDeck();
        GameState gameState = new GameState();
        gameState.time = timer;
        gameState.moves = moves;
        gameState.currentDeckCard = deckHandler.currentCard;
        gameState.deck = new List<CardData>();
        // Stock order is kept, so on restore the first currentDeckCard entries are the ones
        // rebuilt as the drawn pile.
        foreach( CardDetails cardDetails in deck ) {
            CardData cardData = new CardData( cardDetails.cardNumber, cardDetails.house, cardDetails.isHidden );
            gameState.deck.Add( cardData );
        }

        getUpperSlotsStateData( gameState );
        getLowerSlotsStateData( gameState );
        GameStateHandler.saveGameState( gameState );
        Time.timeScale = 1f;

    }

    /// <summary>
    /// Builds one list per foundation, in upperStacks order, holding every card found below it in
    /// hierarchy order; components with cardNumber 0 are left out.
    /// </summary>
    private void getUpperSlotsStateData( GameState gameState ) {

        gameState.upperSlots = new List<List<CardData>>();
        foreach( GameObject upperSlot in upperStacks ) {
            List<CardData> cardData = new List<CardData>();
            foreach( CardProperties cardProperties in upperSlot.GetComponentsInChildren<CardProperties>() ) {
                if( cardProperties.cardNumber != 0 ) {
                    cardData.Add( new CardData( cardProperties.cardNumber, cardProperties.house, cardProperties.isHidden ) );
                }

            }
            gameState.upperSlots.Add( cardData );
        }
    }

    /// <summary>
    /// Works like the foundation capture. Cards nested under a face-up card are flattened into
    /// their stack's list with the top card last, and reParent nests them again on restore.
    /// </summary>
    private void getLowerSlotsStateData( GameState gameState ) {
        gameState.lowerSlots = new List<List<CardData>>();
        foreach( GameObject lowerSlot in lowerStacks ) {
            List<CardData> cardData = new List<CardData>();
            foreach( CardProperties cardProperties in lowerSlot.GetComponentsInChildren<CardProperties>() ) {
                if( cardProperties.cardNumber != 0 ) {
                    cardData.Add( new CardData( cardProperties.cardNumber, cardProperties.house, cardProperties.isHidden ) );
                }
            }
            gameState.lowerSlots.Add( cardData );
        }
    }

    /// <summary>
    /// Rebuilds the table from a GameState. It clears everything, recreates the lower cards flat
    /// and nests their runs with reParent, recreates the foundation cards, rebuilds the stock and
    /// shows the drawn pile again. Slot lists map to stacks by position, so the saved list counts
    /// must not exceed the stack arrays.
    /// </summary>
    public void createGameFromGameState( GameState gameState ) {

        Time.timeScale = 0f;
        timer = gameState.time;
        moves = gameState.moves;
        gameMoves.text = "Moves : " + moves;
        clearDeckCard();
        clearLowerStacks();
        clearUpperStacks();

        foreach( List<CardData> cardDataList in gameState.lowerSlots ) {
            foreach( CardData cardData in cardDataList ) {
                GameObject cardObj = createCard( cardData );
                // IndexOf compares lists by reference, so it returns this list's own position.
                cardObj.transform.SetParent( lowerStacks[gameState.lowerSlots.IndexOf( cardDataList )].transform, false );
            }
        }
        // This runs before any foundation card exists and works only on the lower stacks.
        reParent();

        foreach( List<CardData> cardDataList in gameState.upperSlots ) {
            foreach( CardData cardData in cardDataList ) {
                GameObject cardObj = createCard( cardData );
                cardObj.transform.SetParent( upperStacks[gameState.upperSlots.IndexOf( cardDataList )].transform, false );
                // The tag makes isValid treat these cards as foundation targets.
                cardObj.tag = "UpperSlots";
            }
        }

        deck = new List<CardDetails>();
        foreach( CardData cardData in gameState.deck ) {
            CardDetails cardDetails = new CardDetails();
            cardDetails.cardNumber = cardData.cardNumber;
            cardDetails.house = cardData.house;
            cardDetails.isHidden = cardData.isHidden;
            // Uses the same suit-block lookup as createCard; an unknown house leaves -1 and the
            // array access throws.
            int spriteIndex = -1;
            if( cardData.house == "Spades" ) {
                spriteIndex = ( cardData.cardNumber - 1 );
            }
            else if( cardData.house == "Hearts" ) {
                spriteIndex = ( cardData.cardNumber - 1 + 13 );
            }
            else if( cardData.house == "Clubs" ) {
                spriteIndex = ( cardData.cardNumber - 1 + 26 );
            }
            else if( cardData.house == "Diamonds" ) {
                spriteIndex = ( cardData.cardNumber - 1 + 39 );
            }
            cardDetails.sprite = cardSprites[spriteIndex];
            deck.Add( cardDetails );
        }

        // The first currentDeckCard stock entries are shown as the drawn pile; they also remain in
        // deck.
        for( int i = 0; i < gameState.currentDeckCard; i++ ) {
            GameObject cardObj = createCard( gameState.deck[i] );
            cardObj.transform.SetParent( deckCardHolder.transform, false );
            // As DeckHandler does, drawn cards cannot have other cards dropped onto them.
            cardObj.GetComponent<DropHandler>().isEnabled = false;
        }
        deckHandler.currentCard = gameState.currentDeckCard;

        Time.timeScale = 1f;

    }

    /// <summary>
    /// Builds a card object from saved data and keeps its saved face-down flag. Example: the 12 of
    /// Clubs gives sprite index 12 - 1 + 26 = 37.
    /// </summary>
    private GameObject createCard( CardData card ) {

        GameObject cardObj = Instantiate<GameObject>( cardPrefab );
        CardProperties props = cardObj.GetComponent<CardProperties>();
        props.isHidden = card.isHidden;
        props.cardNumber = card.cardNumber;
        props.house = card.house;
        int spriteIndex = -1;
        if( card.house == "Spades" ) {
            spriteIndex = ( card.cardNumber - 1 );
        }
        else if( card.house == "Hearts" ) {
            spriteIndex = ( card.cardNumber - 1 + 13 );
        }
        else if( card.house == "Clubs" ) {
            spriteIndex = ( card.cardNumber - 1 + 26 );
        }
        else if( card.house == "Diamonds" ) {
            spriteIndex = ( card.cardNumber - 1 + 39 );
        }
        props.GetComponent<Image>().sprite = cardSprites[spriteIndex];
        props.cardSprite = cardSprites[spriteIndex];
        return cardObj;
    }
    /// <summary>
    /// Turns each flat lower stack back into nested runs. Walking up from the top card, each card
    /// is moved under the card before it as long as that card is face up and the pair passes
    /// isValid; the walk stops at the first pair that fails.
    /// </summary>
    private void reParent() {
        foreach( GameObject lowerStack in lowerStacks ) {
            List<GameObject> cardObjects = new List<GameObject>();
            foreach( Transform child in lowerStack.transform ) {
                if( child ) {
                    cardObjects.Add( child.gameObject );
                }
            }
            // Example with cards not tagged UpperSlots or LowerSlots: a hidden 9 of Clubs, then
            // the 8 of Hearts, then the 7 of Spades nests the 7 under the 8, then stops at the
            // hidden 9.
            for( int i = cardObjects.Count - 1; i > 0; --i ) {
                if( isValid( cardObjects[i - 1], cardObjects[i] ) && !cardObjects[i - 1].GetComponent<CardProperties>().isHidden ) {
                    cardObjects[i].transform.SetParent( cardObjects[i - 1].transform, false );
                    // Each nested card gets the same anchored offset inside its new parent.
                    cardObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector3( 70, -152, 0 );
                }
                else {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Checks whether lowerCard may be placed on upperCard; the target's tag decides which rule
    /// applies.
    /// </summary>
    private bool isValid( GameObject upperCard, GameObject lowerCard ) {
        int lowerCardNumber = lowerCard.GetComponent<CardProperties>().cardNumber;
        int upperCardNumber = upperCard.GetComponent<CardProperties>().cardNumber;
        string lowerCardHouse = lowerCard.GetComponent<CardProperties>().house;
        string upperCardHouse = upperCard.GetComponent<CardProperties>().house;

        // Foundation target: the moved card must have nothing on it and be the next rank of the
        // same suit, or be an ace when the target's cardNumber is 0.
        if( upperCard.tag == "UpperSlots" ) {
            if( ( lowerCard.transform.childCount == 0 && ( lowerCardNumber - 1 ) == upperCardNumber && lowerCardHouse == upperCardHouse ) || ( upperCardNumber == 0 && lowerCardNumber == 1 ) ) {
                return true;
            }
            return false;
        }
        else if( upperCard.tag == "LowerSlots" ) {
            if( lowerCardNumber == 13 ) {
                return true;
            }
            return false;
        }

        // Any other target follows the tableau rule: one rank lower and the other colour, for
        // example the 6 of Hearts on the 7 of Spades.
        if( ( lowerCardNumber + 1 ) == upperCardNumber && isValidHouse( upperCardHouse, lowerCardHouse ) ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the suits differ in colour (spades and clubs against hearts and diamonds);
    /// any other house string gives false.
    /// </summary>
    private bool isValidHouse( string upperCardHouse, string lowerCardHouse ) {
        if( ( lowerCardHouse == "Spades" && upperCardHouse != "Spades" && upperCardHouse != "Clubs" )
            || ( lowerCardHouse == "Hearts" && upperCardHouse != "Hearts" && upperCardHouse != "Diamonds" )
            || ( lowerCardHouse == "Clubs" && upperCardHouse != "Spades" && upperCardHouse != "Clubs" )
            || ( lowerCardHouse == "Diamonds" && upperCardHouse != "Hearts" && upperCardHouse != "Diamonds" ) ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds a destination for a card and sets its MovementHandler target. Foundations are tried
    /// first and lower stacks only if none fits, and face-down tops are skipped. Within each group
    /// the last stack that matches wins, because the loops do not stop at the first match.
    /// </summary>
    public void moveToCorrectPosition( GameObject gameObj ) {
        GameObject previousObj = null;
        foreach( GameObject upperStack in upperStacks ) {
            CardProperties[] upperCardProperties = upperStack.GetComponentsInChildren<CardProperties>();

            if( isValid( upperCardProperties[upperCardProperties.Length - 1].gameObject, gameObj ) ) {
                previousObj = upperCardProperties[upperCardProperties.Length - 1].gameObject;
            }
        }

        if( previousObj == null ) {
            foreach( GameObject lowerStack in lowerStacks ) {
                CardProperties[] cardProperties = lowerStack.GetComponentsInChildren<CardProperties>();
                if( !cardProperties[cardProperties.Length - 1].isHidden && isValid( cardProperties[cardProperties.Length - 1].gameObject, gameObj ) ) {
                    previousObj = cardProperties[cardProperties.Length - 1].gameObject;
                }
            }
        }
        // When there is no valid destination, the card's MovementHandler is left unchanged.
        if( previousObj == null ) {
            return;
        }
        gameObj.GetComponent<MovementHandler>().targetObj = previousObj;

    }

    /// <summary>
    /// Returns true once no card in any lower stack, nested cards included, is face down; it is
    /// also true when every lower stack is empty.
    /// </summary>
    private bool canAutoWin() {
        foreach( GameObject lowerSlot in lowerStacks ) {
            CardProperties[] cardArray = lowerSlot.GetComponentsInChildren<CardProperties>();
            foreach( CardProperties card in cardArray ) {
                if( card.isHidden ) {
                    return false;
                }
            }
        }

        return true;

    }

    /// <summary>
    /// Coroutine that, every half second of real time (not affected by Time.timeScale), tries to
    /// extend each foundation whose top card is below a king. It keeps looping until isWon becomes
    /// true, which makeMove sets after the winning move.
    /// </summary>
    public IEnumerator autoWin() {

        autoWinStarted = true;
        while( !isWon ) {
            yield return new WaitForSecondsRealtime( 0.5f );
            foreach( GameObject upperStack in upperStacks ) {
                CardProperties[] cardArray = upperStack.GetComponentsInChildren<CardProperties>();
                CardProperties topCard = cardArray[cardArray.Length - 1];
                // A king on top means that foundation is complete, so it is skipped.
                if( topCard.cardNumber < 13 ) {
                    searchAndMove( topCard.gameObject );
                }
            }
        }

    }

    /// <summary>
    /// Looks for the card one rank above the given foundation top and sets that card's
    /// MovementHandler target to the top. It searches lower-stack cards with nothing on them first,
    /// then the drawn pile, then the stock, where a match is built as a new face-up card in the
    /// drawn pile and removed from deck. Example: a 4 of Hearts top looks for the 5 of Hearts.
    /// </summary>
    private void searchAndMove( GameObject card ) {
        int nextCardNumber = card.GetComponent<CardProperties>().cardNumber + 1;
        string house = card.GetComponent<CardProperties>().house;
        // An empty stack takes any ace, as a drop does, so it does not wait for its own suit's ace.
        foreach( GameObject lowerSlot in lowerStacks ) {
            CardProperties[] cardArray = lowerSlot.GetComponentsInChildren<CardProperties>();
            foreach( CardProperties cardProp in cardArray ) {
                if( cardProp.cardNumber == nextCardNumber && ( cardProp.house == house || nextCardNumber == 1 ) && cardProp.gameObject.transform.childCount == 0 ) {
                    cardProp.gameObject.GetComponent<MovementHandler>().targetObj = card;
                    return;
                }
            }
        }
        foreach( CardProperties cardProp in deckCardHolder.GetComponentsInChildren<CardProperties>() ) {
            if( cardProp.cardNumber == nextCardNumber && ( cardProp.house == house || nextCardNumber == 1 ) ) {
                cardProp.GetComponent<MovementHandler>().targetObj = card;
                deckHandler.reCreateDeck();
                return;
            }
        }
        // A card found in the stock is built like a drawn card, face up and with drops disabled.
        foreach( CardDetails cardDetails in deck ) {
            if( cardDetails.cardNumber == nextCardNumber && ( cardDetails.house == house || nextCardNumber == 1 ) ) {
                GameObject deckCard = Instantiate<GameObject>( cardPrefab );
                deckCard.GetComponent<CardProperties>().cardNumber = cardDetails.cardNumber;
                deckCard.GetComponent<CardProperties>().house = cardDetails.house;
                deckCard.GetComponent<CardProperties>().cardSprite = cardDetails.sprite;
                deckCard.GetComponent<Image>().sprite = cardDetails.sprite;
                deckCard.transform.SetParent( deckCardHolder.transform, false );
                deckCard.GetComponent<CardProperties>().isHidden = false;
                deckCard.GetComponent<DropHandler>().isEnabled = false;
                deckCard.GetComponent<MovementHandler>().targetObj = card;
                deck.Remove( cardDetails );
                return;
            }
        }
    }

}
