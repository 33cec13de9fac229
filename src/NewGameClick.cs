/*
 * Wires this object's Button so a click resets the game through the GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewGameClick : MonoBehaviour
{
    private GameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        if (!gameController)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }
        // The listener is added in Start, after the controller lookup, so newGame always has a
        // controller to call.
        gameObject.GetComponent<Button>().onClick.AddListener(newGame);
    }

    public void newGame()
    {
        gameController.reset();
    }
}
