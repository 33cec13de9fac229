using UnityEngine;

public class ExitOnBack : MonoBehaviour {
        // Update is called once per frame
        void Update() {
            // Quits without saving; only the exit button stores the game state.
            if ( Input.GetKeyDown( KeyCode.Escape ) ) {
                Application.Quit();
            }
        }
}
