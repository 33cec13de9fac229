// The host: loads the menu scene, then turns typed commands into the clicks, drags and keys of a player.
// After each command one frame runs (and the frames that settle a scene load or a Start), then the scene is printed.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps no game state of its own: it parses a line into words, finds objects in Player.Objects and
/// hands the action to Player. When the words do not fit, it returns an error text instead of
/// acting.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Registration comes first because LoadScene only records index 0; the builder is looked
        // up when the frame that performs the load ends.
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Step runs the frame that empties the scene and calls the menu builder. It then runs
        // further frames while any active, enabled script lacks Start, so the first printout
        // already shows what Start did.
        Player.Step();
        printScene();
        string line;
        // Also ends once a script has called Application.Quit, which sets Player.quit, or when
        // input runs out. Quit is checked before reading, so no line is consumed after it.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // A rejected command runs no frame and reprints nothing.
            string error = run(words);
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            Player.Step();
            printScene();
        }
    }

    /// <summary>
    /// Carries out one command; returns what was wrong with it, or null.
    /// </summary>
    private static string run(string[] words)
    {
        // Found for any command with a second word, even where it goes unused. With one word it is
        // null, which click and drag report as an error.
        GameObject target = words.Length > 1 ? find(words[1]) : null;
        switch (words[0])
        {
            case "show":
                return null;
            case "click":
                if (target == null)
                {
                    return "no object " + (words.Length > 1 ? words[1] : "named");
                }
                Player.Click(target);
                return null;
            case "drag":
                GameObject dropTarget = words.Length > 2 ? find(words[2]) : null;
                if (target == null || dropTarget == null)
                {
                    return "drag needs two objects";
                }
                Player.Drag(target, dropTarget);
                return null;
            case "key":
                if (words.Length < 2 || words[1] != "escape")
                {
                    return "only key escape is known";
                }
                // Only queued: the next Frame moves it into the key-down set, so GetKeyDown sees
                // it during that one frame and no later.
                Player.Press(KeyCode.Escape);
                return null;
            case "mouse":
                float x, y;
                if (words.Length < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    return "mouse needs X Y";
                }
                Input.mousePosition = new Vector3(x, y, 0f);
                return null;
            case "screen":
                int width, height;
                if (words.Length < 3 || !int.TryParse(words[1], out width) || !int.TryParse(words[2], out height))
                {
                    return "screen needs W H";
                }
                Screen.width = width;
                Screen.height = height;
                return null;
            case "call":
                return target == null || words.Length < 3 ? "call needs an object and a method" : call(target, words);
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return "wait needs SECONDS";
                }
                // Runs ceil(seconds × 60) frames: 0.5 gives 30, 0.51 gives 31, and zero or less
                // gives none. Each frame adds 1/60 s of real time whatever timeScale is, so
                // WaitForSecondsRealtime waits still elapse while timeScale is 0.
                for (int frame = 0; frame < seconds * 60f; frame++)
                {
                    Player.Frame();
                }
                return null;
            default:
                return "unknown command " + words[0];
        }
    }

    /// <summary>
    /// Calls a public method of the object's scripts, as a slider or a button wired in the editor would.
    /// </summary>
    private static string call(GameObject target, string[] words)
    {
        // Scripts are tried in the order they were added. The first with a public method of that
        // name, taking as many parameters as there are words after it, is invoked.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(words[2]);
            if (method != null && method.GetParameters().Length == words.Length - 3)
            {
                object[] arguments = new object[words.Length - 3];
                // A single argument is parsed as an invariant-culture double, then converted to
                // the parameter type. So "0.5" reaches a float as 0.5f, and "2.5" reaches an int
                // as 2, since Convert rounds half to even.
                if (arguments.Length == 1)
                {
                    arguments[0] = Convert.ChangeType(double.Parse(words[3], CultureInfo.InvariantCulture), method.GetParameters()[0].ParameterType);
                }
                method.Invoke(script, arguments);
                return null;
            }
        }
        return "no method " + words[2] + " on " + words[1];
    }

    /// <summary>
    /// An object by its id or its name, an active one first.
    /// </summary>
    private static GameObject find(string key)
    {
        GameObject found = null;
        foreach (GameObject obj in Player.Objects)
        {
            // A later match replaces the kept one only if it is active and the kept one is not. So
            // the first active match in creation order wins, else the first match; ids are unique
            // and pick one object.
            if ((obj.name == key || obj.GetInstanceID().ToString() == key) && (found == null || obj.activeInHierarchy && !found.activeInHierarchy))
            {
                found = obj;
            }
        }
        return found;
    }

    private static void printScene()
    {
        // Roots come in creation order; print skips the inactive Prefabs roots along with all
        // their children.
        foreach (GameObject obj in Player.Objects)
        {
            if (obj.transform.parent == null)
            {
                print(obj, "");
            }
        }
        Console.WriteLine();
    }

    /// <summary>
    /// An active object as "#id name [tag]" with what it shows, then its children indented.
    /// </summary>
    private static void print(GameObject obj, string indent)
    {
        // Checking activeSelf suffices: recursion stops at an inactive object, so a printed
        // object's parents are all active.
        if (!obj.activeSelf)
        {
            return;
        }
        StringBuilder line = new StringBuilder(indent + "#" + obj.GetInstanceID() + " " + obj.name);
        if (obj.tag != "Untagged")
        {
            line.Append(" [" + obj.tag + "]");
        }
        Image image = obj.GetComponent<Image>();
        if (image != null)
        {
            line.Append(" image " + (image.sprite != null ? image.sprite.name : "blank") + (image.enabled ? "" : " (off)"));
        }
        Text text = obj.GetComponent<Text>();
        if (text != null)
        {
            line.Append(" text \"" + text.text + "\"" + (text.enabled ? "" : " (off)"));
        }
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer != null)
        {
            line.Append(" colour " + renderer.material.color);
        }
        Light light = obj.GetComponent<Light>();
        if (light != null)
        {
            line.Append(" light " + light.color);
        }
        CanvasScaler scaler = obj.GetComponent<CanvasScaler>();
        if (scaler != null)
        {
            line.Append(" match " + scaler.matchWidthOrHeight.ToString(CultureInfo.InvariantCulture));
        }
        Quaternion rotation = obj.transform.localRotation;
        if (!rotation.Equals(Quaternion.identity))
        {
            line.Append(string.Format(CultureInfo.InvariantCulture, " rotation ({0:0.0000}, {1:0.0000}, {2:0.0000}, {3:0.0000})", rotation.x, rotation.y, rotation.z, rotation.w));
        }
        Console.WriteLine(line);
        foreach (Transform child in obj.transform)
        {
            print(child.gameObject, indent + "  ");
        }
    }
}
