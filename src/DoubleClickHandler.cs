/*
 * Detects a double click on a card and asks the game controller to move it to its correct
 * position. The first click stores Time.time. A second click within maxThreshold seconds triggers
 * the move. Update discards a first click once it is too old, and also sets enabled from the
 * controller's isWon flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleClickHandler : MonoBehaviour, IPointerClickHandler
{
    private GameController gameController;
    public bool isEnabled;
    public float maxThreshold = 0.5f;
    /// <summary>
    /// -1 means no first click is pending.
    /// </summary>
    private float time = -1;

    void Start()
    {
        if (!gameController)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }
    }

    void Update()
    {
        if (gameController.isWon == true)
        {
            enabled = false;
        }
        else
        {
            enabled = true;
        }

        if (Time.time - time > maxThreshold)
        {
            time = -1;
        }
    }

    //If the second click isn't pressed within the threshold, the click timer is reset.
    public void OnPointerClick(PointerEventData eventData)
    {
        if (isEnabled)
        {
            if (time == -1)
            {
                time = Time.time;
            }
            else if (Time.time - time <= maxThreshold)
            {
                gameController.moveToCorrectPosition(gameObject);
                time = -1;
            }
            else
            {
                time = -1;
            }
        }
    }
}
