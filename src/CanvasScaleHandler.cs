/*
 * Once at start, the CanvasScaler is set to match height on landscape or square screens and width
 * on portrait ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScaleHandler : MonoBehaviour
{

    void Start()
    {
        if (Screen.width >= Screen.height)
        {
            gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }
        else
        {
            gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }
    }


}
