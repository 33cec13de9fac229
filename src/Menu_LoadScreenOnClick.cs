/*
 * Sets the Resume preference before loading a scene; GameController.Start restores a saved game
 * only when it equals 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_LoadScreenOnClick : MonoBehaviour
{
    public void LoadByIndex_Resume(int sceneindex) {
        PlayerPrefs.SetInt("Resume", 1);
        SceneManager.LoadScene(sceneindex);
    }

    public void LoadByIndex_NewGame(int sceneindex) {
        PlayerPrefs.SetInt("Resume", 0);
        SceneManager.LoadScene(sceneindex);
    }

}
