using UnityEngine;

public class Menu_Resume : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides the resume button when there is no saved game; otherwise marks the next load as a
        // resume.
        if(GameStateHandler.loadGameState() == null){
            gameObject.SetActive(false);
        }else {
            PlayerPrefs.SetInt("Resume", 1);
        }
        Debug.Log( PlayerPrefs.HasKey( "Resume" ) );
        
    }

    
}
