/*
 * Exposes Quit, which asks the running application to close.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
