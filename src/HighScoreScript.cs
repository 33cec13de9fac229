/*
 * Toggles the in-game score panel from a button and reads scores through the GameController found
 * by object name. GameController.loadScore returns the list in the order it was stored, which
 * storeScore sorted, so the fastest results come first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighScoreScript : MonoBehaviour
{
    // Start is called before the first frame update
    private GameController gameController;
    public GameObject scorePanel;
    public GameObject prefab;
    private bool isVisible;
    void Start()
    {
        if (!gameController) {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }

        gameObject.GetComponent<Button>().onClick.AddListener(showHighScore);
    }

    /// <summary>
    /// Each click toggles the panel; opening it replaces the lines with one for each stored score.
    /// </summary>
    private void showHighScore() {
        if(!isVisible){
            // Old lines are removed before new ones are added, so opening the panel again does not
            // duplicate entries; with no score file the panel opens empty.
            foreach(Transform line in scorePanel.transform) {
                Destroy(line.gameObject);
            }
            List<Score> scoreList = gameController.loadScore();
            if(scoreList != null){
                foreach(Score score in scoreList) {
                    GameObject scoreObj = Instantiate<GameObject>(prefab);
                    Text scoreText = scoreObj.GetComponent<Text>();
                    // Example: 1 minute 5 seconds in 80 moves shows as 01:05, a spaced gap, then
                    // 80.
                    scoreText.text= score.minutes.ToString("00") + ":" + score.seconds.ToString("00") + "                  " + score.moves;
                    scoreText.transform.SetParent(scorePanel.transform,false);
                    scoreText.transform.SetAsLastSibling();
                }
                

            }
            scorePanel.SetActive(true);
            isVisible = true;
        }else {
            scorePanel.SetActive(false);
            isVisible = false;
        }
    }
}
