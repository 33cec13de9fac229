/*
 * Recolors the object's renderer material, or its light when there is no renderer. Slider
 * callbacks set one channel at a time, and a click applies a random opaque color.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
    void OnEnable()
    {
    }

    //Use red channel
    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    //Use green channel
    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    //Use blue channel
    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    //Set one channel of the renderer's or light's color to the given value
    public void OnValueChanged(float value, int channel)
    {
        // White is only a fallback base; when neither component exists the result is computed but
        // never written anywhere.
        Color color = Color.white;

        if (GetComponent<Renderer>() != null)
        {
            color = GetComponent<Renderer>().material.color;
        }
        else if (GetComponent<Light>() != null)
        {
            color = GetComponent<Light>().color;
        }

        // Color's indexer maps 0, 1 and 2 to red, green and blue, so SetGreen(0.5) on white gives
        // (1, 0.5, 1, 1).
        color[channel] = value;

        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = color;
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = color;
        }
    }

    //Instantly change color randomly without slider
    public void OnPointerClick(PointerEventData data)
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1.0f);
        }
    }
}
