/*
 * Lets a UI element be dragged with the mouse. At drag start it saves its position and parent and
 * stops blocking raycasts; while dragging it follows the mouse under the "foreground" object; at
 * drag end it snaps back unless something else has re-parented it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Static, so every instance shares it: the item being dragged, or null between drags.
	/// </summary>
	public static GameObject curGameObject;
	private Vector3 startPos;
	private Transform curParent;
	private GameController gameController;
	public bool isEnabled = true;

	private void Start()
	{
		if (!gameController)
		{
			gameController = GameObject.Find("GameController").GetComponent<GameController>();
		}
	}
	private void Update()
	{
		if(gameController.isWon)
		{
			enabled = false;
		}
		else
		{
			enabled = true;
		}
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		if (isEnabled)
		{
			curGameObject = gameObject;
			startPos = transform.position;
			curParent = transform.parent;
			// Lets objects underneath the dragged item receive the pointer events for the drop.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (isEnabled)
		{
			transform.position = Input.mousePosition;
			transform.SetParent(GameObject.FindGameObjectWithTag("foreground").transform);
		}
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if (isEnabled)
		{
			curGameObject = null;
			GetComponent<CanvasGroup>().blocksRaycasts = true;
			// A parent still foreground or unchanged means no other object re-parented it, so the
			// item returns to its saved start.
			if(transform.parent == GameObject.FindGameObjectWithTag("foreground").transform || transform.parent == curParent)
			{
				transform.position = startPos;
				transform.SetParent(curParent);
			}
		}
	}
}
