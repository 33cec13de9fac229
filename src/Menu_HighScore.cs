/*
 * Fills the menu's score list when the scene starts. It reads the file written by
 * GameController.storeScore and adds one text line for each stored score.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Menu_HighScore : MonoBehaviour
{
    /// <summary>
    /// Must match the name GameController uses, or this menu would read a different file.
    /// </summary>
    private string fileName = "scores_solitaire.dat";

    public GameObject prefab;

    public GameObject BackButton;
    // Start is called before the first frame update
    void Start()
    {
        BinaryFormatter bf = new BinaryFormatter();

        // With no file yet, no game has been won, so nothing is added.
        if(File.Exists(Application.persistentDataPath + "/" + fileName))
        {
            using var file = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Open);
            var scoreList = (List<Score>)bf.Deserialize(file);
            file.Close();
            if(scoreList != null){
                foreach(Score score in scoreList){
                    GameObject scoreObj = Instantiate<GameObject>(prefab);
                    Text scoreText = scoreObj.GetComponent<Text>();
                    scoreText.text= score.minutes.ToString("00") + ":" + score.seconds.ToString("00") + "                  " + score.moves;
                    scoreObj.transform.SetParent(gameObject.transform,false);
                    scoreObj.transform.SetAsLastSibling();
                }
                // Moving the back button to the end keeps it after every score line in sibling
                // order.
                BackButton.transform.SetAsLastSibling();
            }
                
            
        }
    }

    }
