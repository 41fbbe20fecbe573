/*
 * Runs the game from text commands. Start clears the engine, sets the screen size, registers the
 * scene builders and loads the Logo scene, so it must come before any Do. Do splits a line into a
 * verb and a name. Tap turns a named object's position into a screen point through the main camera
 * and runs one frame. Press calls a component method by reflection inside a frame, wait runs
 * frames, and show prints the active object tree. Do returns false on quit or once a quit has been
 * requested.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The host's part: starts at the logo and carries out the commands tap, press, wait, show and quit.
public static class Host
{
    public static void Start(int width = 1080, int height = 1920)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        Scenes.Register();
        Engine.LoadScene("Logo");
    }

    // Carries out one command; false once the game has ended.
    public static bool Do(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the verb is rejoined with single spaces, so names such as Main Camera
        // can be tapped; a lone verb gives null.
        string name = words.Length > 1 ? string.Join(' ', words.Skip(1)) : null;
        switch (words.FirstOrDefault())
        {
            // A blank line gives no words and so does nothing, not even a frame.
            case null:
                break;
            case "tap" when name != null:
                // The first active object of that name that has a collider. The tap is cleared at
                // the end of the frame that follows, and that frame runs even when nothing was
                // found.
                GameObject target = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<Collider>() != null);
                if (target == null)
                    output.WriteLine("nothing to tap: " + name);
                else
                    Engine.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
                Engine.Frame();
                break;
            case "press" when words.Length >= 2:
                // The press runs after the Starts and before the Updates of that frame; only the
                // third word is passed on as the argument.
                Engine.Frame(() => output.Write(Press(words[1], words.ElementAtOrDefault(2))));
                break;
            case "wait" when words.Length == 2:
                // Parsed with the invariant culture, then run as whole frames of 0.02 seconds:
                // wait 0.5 runs 25 frames.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                output.Write(Show(name));
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("commands: tap NAME, press Component.Method [argument], wait SECONDS, show [NAME], quit");
                break;
        }
        return !Engine.QuitRequested;
    }

    // A UI button: calls that public method of the scene's active component of that type.
    static string Press(string button, string argument)
    {
        string[] parts = button.Split('.');
        Component component = parts.Length == 2
            ? Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(parts[0])).FirstOrDefault(c => c != null)
            : null;
        MethodInfo method = component?.GetType().GetMethod(parts[1]);
        if (method == null)
            return "no button " + button + "\n";
        object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, arguments);
        return "";
    }

    // The active objects under NAME, or the whole scene, as an indented tree: the screen, in text.
    public static string Show(string name = null)
    {
        var text = new StringBuilder();
        // With no name the roots are the parentless objects; with a name, every active object of
        // that name is printed with its subtree.
        foreach (GameObject root in Engine.Objects.Where(g => g.activeInHierarchy && (name == null ? g.transform.parent == null : g.name == name)))
            Show(root.transform, 0, text);
        return text.ToString();
    }

    static void Show(Transform transform, int depth, StringBuilder text)
    {
        Vector3 position = transform.position;
        text.Append(' ', depth * 2).Append(transform.name).Append(FormattableString.Invariant($" ({position.x:0.##}, {position.y:0.##})"));
        // Rotations under half a degree are left out.
        float angle = Quaternion.Angle(Quaternion.identity, transform.localRotation);
        if (angle > 0.5f)
            text.Append(FormattableString.Invariant($" turned {angle:0}"));
        // Only the x scale is read, rounded to two places: 0.25 prints scale 0.25, while 1.004
        // rounds to 1 and prints nothing.
        string scale = FormattableString.Invariant($"{transform.localScale.x:0.##}");
        if (scale != "1")
            text.Append(" scale ").Append(scale);
        // A sprite name is preferred; the material is printed only when there is no sprite.
        if (transform.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite)
            text.Append(" sprite ").Append(sprite.name);
        else if (transform.GetComponent<Renderer>()?.material is Material material)
            text.Append(" material ").Append(material.name);
        if (transform.GetComponent<Text>() is Text label && label.text != "")
            text.Append(" text \"").Append(label.text).Append('"');
        if (transform.GetComponent<Button>() is Button button)
            text.Append(button.interactable ? " button on" : " button off");
        if (transform.GetComponent<Animator>()?.state is string state)
            text.Append(" animator ").Append(state);
        if (transform.GetComponent<Camera>() is Camera camera)
            text.Append(" camera ").Append(camera.rect);
        text.AppendLine();
        // Testing children with activeSelf is enough here, because the parent is already known to
        // be active.
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf)
                Show(transform.GetChild(i), depth + 1, text);
    }
}
