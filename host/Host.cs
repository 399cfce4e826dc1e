// The start: a console host that plays the engine's part. It loads the scenes, runs frames,
// delivers a player's taps and keys from standard input, and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Reads one command per line until input ends or Application.Quit sets Engine.quit; the quit
    /// flag is checked before each read, so the command that quits is the last one handled.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>
    /// Registers the scene builders, queues MainMenu (build index 0) and runs one frame:
    /// Engine.Frame applies the queued load at its start, then runs Awake and Start of the new
    /// objects in that same frame.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Run(1);
    }

    // One command: click, press, release, key, wait or send.
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word gives null, so a bare command still reaches the switch and ends in the
        // default case.
        string command = words.ElementAtOrDefault(0), name = words.ElementAtOrDefault(1);
        // Null when no active object has that name, when its Image is disabled or when its Button
        // is not interactable; click, press and release then fall to the default case.
        GameObject target = Tappable(name);
        // Only send uses this: its last word is the method name, matched against public
        // parameterless methods on the object's components. It is null when no active object has
        // that name.
        var receivers = GameObject.Find(name)?.GetComponents<Component>().Select(c => (c, method: c.GetType().GetMethod(words.Last(), Type.EmptyTypes))).Where(r => r.method != null).ToArray();
        int frames = 1;
        switch (command)
        {
            case "click" when target?.GetComponent<Button>() != null:
                target.GetComponent<Button>().onClick.Invoke();
                break;
            case "press" when target != null:
                // Each pointer-down handler on the object gets an empty event, as a finger
                // touching it would.
                Array.ForEach(target.GetComponents<IPointerDownHandler>(), h => h.OnPointerDown(new PointerEventData()));
                break;
            case "release" when target != null:
                Array.ForEach(target.GetComponents<IPointerUpHandler>(), h => h.OnPointerUp(new PointerEventData()));
                break;
            case "key" when Enum.TryParse(name, out KeyCode key):
                // Engine.keys is cleared at the end of every frame, so Input.GetKeyDown sees the
                // key only on the one frame that Run(1) below plays.
                Engine.keys.Add(key);
                break;
            // Invariant culture makes the dot the decimal point; NaN and negative values fail the
            // guard.
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                // Frames run at 60 per second and the product is truncated: 0.5 s gives 30 frames,
                // and 0.01 s gives 0, which still prints the screen.
                frames = (int)(seconds * 60);
                break;
            // Needs exactly three words: send, the object name and the method name.
            case "send" when words.Length == 3 && receivers?.Length > 0:
                // As the engine's SendMessage: each public method of that name on the object's components.
                foreach (var (c, method) in receivers)
                {
                    method.Invoke(c, null);
                }
                break;
            // An unknown command or a failed guard prints a notice and runs no frame.
            default:
                Console.WriteLine("cannot do: " + line);
                return;
        }
        Run(frames);
    }

    // An active object that a finger can reach: not hidden by a disabled Image, not a locked Button.
    static GameObject Tappable(string name)
    {
        GameObject g = GameObject.Find(name);
        // A missing Image or Button does not block the tap; only a present but disabled Image or a
        // non-interactable Button does.
        return g == null || g.GetComponent<Image>()?.enabled == false || g.GetComponent<Button>()?.interactable == false ? null : g;
    }

    static void Run(int frames)
    {
        // Keeps running past the requested count while a scene load is queued, so a load asked for
        // in the last frame is built and started before the print. A chain such as Loading
        // starting GamePlay is followed the same way.
        for (int i = 0; i < frames || Engine.pending != null; i++)
        {
            Engine.Frame();
        }
        Print();
    }

    static void Print()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        if (Camera.main != null)
        {
            Console.WriteLine("camera field of view " + Camera.main.fieldOfView);
        }
        // Roots are printed in creation order; the recursive overload prints their children
        // beneath them.
        foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null))
        {
            Print(g, "");
        }
    }

    static void Print(GameObject g, string indent)
    {
        Image image = g.GetComponent<Image>();
        Text text = g.GetComponent<Text>();
        Slider slider = g.GetComponent<Slider>();
        Button button = g.GetComponent<Button>();
        // Returning here skips the whole subtree, so the children of a hidden object, or of one
        // with a disabled Image, are never printed.
        if (!g.activeSelf || image?.enabled == false)
        {
            return;
        }
        // An object with none of these four components prints nothing and adds no indent, but its
        // children are still visited.
        if (image != null || text != null || slider != null || button != null)
        {
            // A slider at 12.5 of 30 shows as 12.5/30.0.
            Console.WriteLine(indent + g.name
                + (image?.sprite != null ? " [" + image.sprite.name + "]" : "")
                + (text != null ? " \"" + text.text + "\"" : "")
                + (slider != null ? $" {slider.value:0.0}/{slider.maxValue:0.0}" : "")
                + (button?.interactable == false ? " (locked)" : ""));
            indent += "  ";
        }
        foreach (Transform child in g.transform.children)
        {
            Print(child.gameObject, indent);
        }
    }
}
