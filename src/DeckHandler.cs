using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DeckHandler : MonoBehaviour, IPointerClickHandler
{
    //The holder object which holds the cards that the deck has drawn
    public GameObject deckCardHolder;
    public GameObject cardPrefab;
    /// <summary>
    /// Index into gameController.deck of the next card to draw, which also counts the deck cards
    /// currently drawn.
    /// </summary>
    public int currentCard;
    public Sprite lastSprite;
    public Sprite deckSprite;
    private GameController gameController;

    void Start()
    {
        if (!gameController)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }
    }

    void Update()
    {
        // A disabled component no longer receives pointer clicks, so the deck stops drawing once
        // the game is won.
        if (gameController.isWon == true)
        {
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }

    //onclick handler for the deck symbol (the card box)
    public void OnPointerClick(PointerEventData eventData)
    {
        // Prunes cards played out of the pile first, so currentCard and the deck size are current
        // before deciding what to draw.
        reCreateDeck();
        GameObject card = null;

        //if the entire deck is drawn, clear the pile of drawn cards and reshow the stack symbol
        if (gameController && gameController.deck.Count == 0)
        {
            clearDeckCard();
            setLastSprite();
        }
        else
        {
            setNormalDeck();

            //if the current card amount is greater than or equal to the amount of cards left in the deck, set currentCard to 0 and clear the pile of drawn cards
            if (currentCard >= gameController.deck.Count)
            {
                currentCard = 0;
                clearDeckCard();
            }
            else //if not, draw another card and set the pile of drawn cards visible
            {
                card = createCard();
                // worldPositionStays false keeps the prefab's local layout inside the holder.
                card.transform.SetParent(deckCardHolder.transform, false);
                // Cleared before the card's Start runs, so it is not turned to the back sprite or
                // locked.
                card.GetComponent<CardProperties>().isHidden = false;
                // Drawn cards cannot have other cards dropped onto them.
                card.GetComponent<DropHandler>().isEnabled = false;
                gameController.makeMove();
                currentCard++;
                // The border-less sprite signals that the next click wraps around.
                if(currentCard >= gameController.deck.Count)
                {
                    setLastSprite();
                }
                reCreateDeck();
            }
        }
    }

    //Creates a card using a prefab and with the same values as defined by the deck in the gamecontroller class
    public GameObject createCard()
    {
        GameObject newCard = Instantiate(cardPrefab);
        CardProperties cardProperties = newCard.GetComponent<CardProperties>();
        // Cards start hidden; a caller showing one face up must clear isHidden before its Start
        // runs.
        cardProperties.isHidden = true;
        // Reads deck[currentCard], so the caller must keep currentCard below deck.Count.
        cardProperties.cardNumber = gameController.deck[currentCard].cardNumber;
        cardProperties.house = gameController.deck[currentCard].house;
        cardProperties.GetComponent<Image>().sprite = gameController.deck[currentCard].sprite;
        cardProperties.cardSprite = gameController.deck[currentCard].sprite;
        return newCard;
    }

    //Clears the stack of drawn cards
    private void clearDeckCard()
    {
        if(deckCardHolder.transform.childCount > 0)
        {
            foreach (Transform child in deckCardHolder.transform)
            {
                if (child)
                {
                    // Destroy is deferred to the end of the frame, so removing children during
                    // this loop does not disturb it.
                    Destroy(child.gameObject);
                }
            }
        }
    }

    //Sets the stack symbol to a normal sprite
    private void setNormalDeck()
    {
        gameObject.GetComponent<Image>().sprite = deckSprite;
    }

    //Sets the stack symbol to a sprite which has no border (used when the last card is drawn)
    private void setLastSprite()
    {
        gameObject.GetComponent<Image>().sprite = lastSprite;
    }

    //Removes drawn cards from the deck that are no longer in the pile of drawn cards
    public void reCreateDeck()
    {
        // Walks downward so RemoveAt(i) never shifts entries still to be checked.
        for(int i = currentCard-1; i >= 0; i--)
        {
            int isFound = 0;
            if (deckCardHolder.transform.childCount > 0)
            {
                foreach (Transform child in deckCardHolder.transform)
                {
                    if (i < gameController.deck.Count && child && child.GetComponent<CardProperties>())
                    {
                        // A pile card matches on both number and house.
                        if (child.GetComponent<CardProperties>().cardNumber == gameController.deck[i].cardNumber)
                        {
                            if (child.GetComponent<CardProperties>().house == gameController.deck[i].house)
                            {
                                isFound = 1;
                                break;
                            }
                        }
                    }
                }

            }

            // With currentCard 5 and deck[2] gone from the pile, deck[2] is removed and
            // currentCard becomes 4, still pointing at the same next card.
            if (isFound == 0)
            {
                if(i < gameController.deck.Count)
                {
                    gameController.deck.RemoveAt(i);
                }
                currentCard--;
            }
        }
    }
}
