/*
 * Handles cards dropped onto this object. The dragged card comes from DragHandler's static current
 * object, and this object's tag picks the placement rule. Upper slots take a 1 when empty, or the
 * next higher number of the same house. Lower slots take only a 13 when empty. Any other target
 * that is not an upper slot takes a card one lower of the other color. On success the card is
 * moved under this object, retagged and re-enabled, then GameController.makeMove is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropHandler : MonoBehaviour, IDropHandler {
	GameController gameController;
	public bool isEnabled = true;
	// Use this for initialization
	void Start () {
		// Update and OnDrop both use this field, so the scene needs an object named
		// "GameController" with that component.
		if (!gameController) {
			gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the game reports a win, the component is disabled.
		if (gameController.isWon) {
			this.enabled = false;
		} else {
			this.enabled = true;
		}
	}

	public void OnDrop(PointerEventData eventData)
	{

		// The card is read from DragHandler's static field, not from eventData; if it is null or
		// destroyed, the drop does nothing.
		GameObject droppedGameObject = DragHandler.curGameObject;

		if( isEnabled && droppedGameObject) {

			if( this.gameObject.tag == "UpperSlots" && isValidForUpperSlots() ) {
				// Only a card with no children can go to an upper slot, so a stacked pile cannot
				// be moved there as a unit.
				if (droppedGameObject.transform.childCount == 0) {
          droppedGameObject.transform.SetParent (transform);
					droppedGameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3(70f, -112f, 0.0f);
					
					// The new tag makes the dropped card itself an upper-slot target, so the next
					// card dropped on it is checked by isValidForUpperSlots.
					droppedGameObject.tag = "UpperSlots";

					droppedGameObject.GetComponent<DropHandler> ().isEnabled = true;
					droppedGameObject.GetComponent<DragHandler> ().isEnabled = true;

					gameController.makeMove ();
				}
			} else if( this.gameObject.tag == "LowerSlots" && isValidForLowerSlots() ) {
				droppedGameObject.transform.SetParent (transform);
				droppedGameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3(70f, -112f, 0.0f);

				droppedGameObject.tag = "Card";

				droppedGameObject.GetComponent<DropHandler> ().isEnabled = true;
				droppedGameObject.GetComponent<DragHandler> ().isEnabled = true;

				gameController.makeMove ();
			} else if( this.gameObject.tag != "UpperSlots" && isValidForAll() ) {
				droppedGameObject.transform.SetParent (transform);
				// This offset is 40 units lower than the slot offset of -112, so the card beneath
				// stays visible.
				droppedGameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3(70f, -152f, 0.0f);

				droppedGameObject.tag = "Card";

				droppedGameObject.GetComponent<DropHandler> ().isEnabled = true;
				droppedGameObject.GetComponent<DragHandler> ().isEnabled = true;

				gameController.makeMove ();
			}
		}
	}

	private bool isValidForAll() {
		GameObject droppedGameObject = DragHandler.curGameObject;
		int droppedCardNumber = droppedGameObject.GetComponent<CardProperties> ().cardNumber;
		int passiveCardNumber = this.gameObject.GetComponent<CardProperties> ().cardNumber;

		// For example, a 6 dropped on a 7 passes (7 - 1 == 6) if their colors differ.
		if( passiveCardNumber - 1 == droppedCardNumber && isNotSameColor()) {
			return true;
		}

		return false;
	}

	private bool isNotSameColor() {

		GameObject droppedGameObject = DragHandler.curGameObject;
		string droppedCardHouse = droppedGameObject.GetComponent<CardProperties> ().house;
		string passiveCardHouse = this.gameObject.GetComponent<CardProperties> ().house;

		// Spades and Clubs form one color and Hearts and Diamonds the other; any other house
		// string returns false.
		if (droppedCardHouse == "Spades" && passiveCardHouse != "Spades" && passiveCardHouse != "Clubs") {
			return true;
		} else if (droppedCardHouse == "Hearts" && passiveCardHouse != "Hearts" && passiveCardHouse != "Diamonds") {
			return true;
		} else if (droppedCardHouse == "Clubs" && passiveCardHouse != "Spades" && passiveCardHouse != "Clubs") {
			return true;
		} else if (droppedCardHouse == "Diamonds" && passiveCardHouse != "Hearts" && passiveCardHouse != "Diamonds") {
			return true;
		}

		return false;
	}

	private bool isValidForLowerSlots() {
		GameObject droppedGameObject = DragHandler.curGameObject;
		int droppedCardNumber = droppedGameObject.GetComponent<CardProperties> ().cardNumber;
		int passiveCardNumber = this.gameObject.GetComponent<CardProperties> ().cardNumber;

		// A card number of 0 marks an empty slot.
		if(passiveCardNumber == 0 && droppedCardNumber == 13) {
			return true;
		}

		return false;
	}

	private bool isValidForUpperSlots() {
		GameObject droppedGameObject = DragHandler.curGameObject;

		if (!droppedGameObject) {
			return false;
		}

		int droppedCardNumber = droppedGameObject.GetComponent<CardProperties> ().cardNumber;
		int passiveCardNumber = this.gameObject.GetComponent<CardProperties> ().cardNumber;

		// For example, a 5 of Hearts fits on a 4 of Hearts, since 4 == 5 - 1.
		if (passiveCardNumber == 0 && droppedCardNumber == 1) {
			return true;
		} else if (isSameHouse () && passiveCardNumber == droppedCardNumber - 1) {
			return true;
		}

		return false;
	}

	private bool isSameHouse() {
		GameObject droppedGameObject = DragHandler.curGameObject;
		string droppedCardHouse = droppedGameObject.GetComponent<CardProperties> ().house;
		string passiveCardHouse = this.gameObject.GetComponent<CardProperties> ().house;

		if (droppedCardHouse == passiveCardHouse) {
			return true;
		}

		return false;

	}

}
