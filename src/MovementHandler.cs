/*
 * Animates a card toward the object set in targetObj, then settles it there. Each frame while a
 * target is set, the card sits under the object tagged "foreground" and moves part of the way
 * toward the target. Once close enough, it becomes the target's child, gets a slot-dependent
 * offset and tag, re-enables its drag and drop handlers and calls the game controller's makeMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementHandler : MonoBehaviour
{
    public GameObject targetObj;

    private GameController gameController;

    /// <summary>
    /// Fraction of the remaining distance covered per frame: from 100 units away, 0.3 leaves 70,
    /// then 49, and so on, reaching 4 or less after ten frames.
    /// </summary>
    public float speed = 0.3f;
    private Vector3 targetPosition = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {
        if (!gameController)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(targetObj)
        {
            // Runs every frame while moving, so the card stays under the foreground object until
            // it lands.
            transform.SetParent(GameObject.FindGameObjectWithTag("foreground").transform);
            if((targetObj.tag != "UpperSlots"  && targetObj.tag != "LowerSlots"))
            {
                
                // A hidden throwaway card at the landing offset under the target gives the world
                // height to aim for; it is destroyed the same frame.
                GameObject tmp = Instantiate(gameController.cardPrefab);
                tmp.GetComponent<Image>().enabled = false;
                tmp.transform.SetParent(targetObj.transform,false);
                tmp.GetComponent<RectTransform>().anchoredPosition = new Vector3(70, -152, 0);
                targetPosition = new Vector3(targetObj.transform.position.x, tmp.transform.position.y, targetObj.transform.position.z);
                transform.position = Vector3.Lerp(transform.position, targetPosition, speed);
                Destroy(tmp);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, targetObj.transform.position, speed);
            }
            

            // Either test counts as arrival, because for non-slot targets the aim point is the
            // offset height, not the target's own position.
            if (Vector3.Distance(transform.position, targetObj.transform.position) <= 4 || Vector3.Distance(transform.position, targetPosition) <= 4)
            {
                transform.SetParent(targetObj.transform, false);

                if (targetObj.tag == "UpperSlots")
                {
                    gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(70, -112, 0);
                    gameObject.tag = "UpperSlots";
                }
                else if(targetObj.tag == "LowerSlots")
                    {
                    gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(70, -112, 0);
                    gameObject.tag = "Card";
                    }
                    else
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(70, -152, 0);
                        gameObject.tag = "Card";
                    }


                // Dragging and dropping are allowed again only after the card has landed.
                gameObject.GetComponent<DropHandler>().isEnabled = true;
                gameObject.GetComponent<DragHandler>().isEnabled = true;
                gameController.makeMove();
                // Clearing the target stops the movement until a new target is assigned.
                targetObj = null;
            }
        }
    }
}
