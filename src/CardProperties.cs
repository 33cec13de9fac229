/*
 * Holds a card's number, house and sprites, and whether it is face down. A hidden card starts with
 * dragging, dropping and double-click handling disabled and shows hiddenSprite. Clicking it while
 * it sits on top of its stack turns it face up and re-enables those handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardProperties : MonoBehaviour, IPointerClickHandler
{
    public int cardNumber;
    public bool isHidden;
    public string house;
    public string currentCardStack;

    public Sprite hiddenSprite;
    public Sprite cardSprite;

    void Start()
    {
        if (isHidden)
        {
            gameObject.GetComponent<DragHandler>().isEnabled = false;
            gameObject.GetComponent<DropHandler>().isEnabled = false;
            gameObject.GetComponent<DoubleClickHandler>().isEnabled = false;
            gameObject.GetComponent<Image>().sprite = hiddenSprite;
        }
    }

    private void openCard()
    {
        if (isHidden)
        {
            gameObject.GetComponent<DragHandler>().isEnabled = true;
            gameObject.GetComponent<DropHandler>().isEnabled = true;
            gameObject.GetComponent<DoubleClickHandler>().isEnabled = true;
            isHidden = false;
            gameObject.GetComponent<Image>().sprite = cardSprite;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the last sibling under the parent, the top card of its stack, opens on click, e.g.
        // index 4 of 5 children.
        if (gameObject.transform.GetSiblingIndex() == gameObject.transform.parent.transform.childCount - 1)
        {
            openCard();
        }
    }
}
