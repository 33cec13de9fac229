/*
 * Hooks its button so a click saves the current game through the GameController found by object
 * name, then quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitClick : MonoBehaviour {
    // Start is called before the first frame update

    private GameController gameController;
    void Start() {
        if (!gameController) {
            gameController = GameObject.Find( "GameController" ).GetComponent<GameController>();
        }

        gameObject.GetComponent<Button>().onClick.AddListener( exit );
    }
    private void exit() {
        gameController.createAndSaveGameStateFromGame();
        Application.Quit();
    }
}
