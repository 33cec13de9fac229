/*
 * Each Escape press toggles the assigned menu open or closed, tracked by showingMenu rather than
 * the menu's own active flag.
 */
using UnityEngine;

public class BackButtonHandler : MonoBehaviour
{

    public GameObject menu;
    private bool showingMenu;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showingMenu == false)
            {
                menu.SetActive(true);
                showingMenu = true;
            }
            else
            {
                menu.SetActive(false);
                showingMenu = false;
            }
        }
    }
}
