/*
 * Turns this button into a one-time auto-win trigger: clicking it starts the game controller's
 * auto-win coroutine, then hides the button's images, its texts and its parent's image.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutowinScript : MonoBehaviour
{
    private GameController gameController;

    // Use this for initialization
    void Start()
    {
        if (!gameController)
        {
            // The lookup is by name, so a scene object named GameController carrying that
            // component must exist when Start runs.
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }
        gameObject.GetComponent<Button>().onClick.AddListener(autoWin);
    }

    void autoWin()
    {
        StartCoroutine(gameController.autoWin());
        foreach (Image componentImage in gameObject.GetComponentsInChildren<Image>())
        {
            componentImage.enabled = false;
        }
        foreach (Text componentText in gameObject.GetComponentsInChildren<Text>())
        {
            componentText.enabled = false;
        }
        gameObject.transform.parent.GetComponent<Image>().enabled = false;
    }
}
