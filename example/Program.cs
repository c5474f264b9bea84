/*
 * The start program: plays the engine's and the AR device's part. It builds the scene and runs its
 * first frame, then runs one typed command a line (see README) until the input ends.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using hiar;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        // Reading stops when ReadLine returns null at the end of the input, and each line read
        // goes to Run.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // Only these two errors are caught. A FormatException comes from a number that
                // does not parse, and an IndexOutOfRangeException from a command that lacks a word
                // it reads, such as "wait" alone. Any other exception ends the loop, including one
                // thrown inside a method that Press invokes, which reflection wraps in
                // TargetInvocationException.
                Console.WriteLine("cannot read: " + line);
            }
        }
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces do no harm, and a blank line gives no
        // words and is skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                // The frame count is the seconds divided by the frame length, less 0.001, rounded
                // up. The 0.001 keeps a float quotient just above a whole number from adding a
                // frame. For example, "wait 1" gives 30 frames, and "wait 0.03" gives ceil(0.899)
                // = 1 frame. A time of zero or less runs no frame.
                for (int frames = (int)Math.Ceiling(Number(words[1]) / Scene.Frame - 0.001); frames > 0; frames--)
                {
                    Engine.RunFrame(Scene.Frame);
                }
                break;
            case "press":
                Press(words);
                break;
            case "found":
            case "lost":
            case "aim":
                TargetCommand(words[0], words[1]);
                break;
            case "touch":
                // The touch holds for one frame only, because RunFrame clears the touches after
                // the frame.
                Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])) } };
                Engine.RunFrame(Scene.Frame);
                break;
            case "click":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                // The press is cleared after this frame, but mousePosition keeps its value.
                Input.leftButtonDown = true;
                Engine.RunFrame(Scene.Frame);
                break;
            case "reco":
                // The object is found only while active, and the call goes straight to
                // OnDynamicReco through the base class TartgetDynamic, without running a frame.
                GameObject.Find("TartgetDynamic").GetComponent<TartgetDynamic>().OnDynamicReco(new RecoResult
                {
                    keyType = KeyType.TYPE_IMAGE, KeyId = words[1], Width = int.Parse(words[2]), Height = int.Parse(words[3])
                });
                break;
            case "show":
                Engine.Roots.ForEach(root => Show(root, 0));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Press(string[] words)
    {
        GameObject pressed = GameObject.Find(words[1]);
        // A press line reads: object name, method name, then integer arguments. Their types pick
        // the overload, so "ConfirmIndex 5" needs a public method taking one int.
        object[] arguments = words.Skip(3).Select(word => (object)int.Parse(word)).ToArray();
        Type[] types = arguments.Select(argument => argument.GetType()).ToArray();
        (MonoBehaviour owner, MethodInfo method) = (pressed?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            .Select(c => (c, c.GetType().GetMethod(words[2], types))).FirstOrDefault(found => found.Item2 != null);
        // The lookup above has already run on an empty component list when the object is missing,
        // so the missing object is reported ahead of the missing method.
        if (pressed == null)
        {
            Console.WriteLine("unknown object: " + words[1]);
        }
        else if (method == null)
        {
            Console.WriteLine("unknown method: " + words[2]);
        }
        else
        {
            // The first component, in component order, that has a matching method receives the
            // call.
            method.Invoke(owner, arguments);
        }
    }

    /// <summary>found, lost or aim on an image target; aim none points the camera back at rest.</summary>
    static void TargetCommand(string command, string name)
    {
        // The lookup runs even for "aim none", which does not use it.
        GameObject target = LogicManager._instance.ImageTargets.FirstOrDefault(t => t.name == name);
        if (command == "aim" && name == "none")
        {
            Camera.main.transform.localPosition = Scene.Rest;
        }
        else if (target == null)
        {
            Console.WriteLine("unknown target: " + name);
        }
        else if (command == "aim")
        {
            // The icon is the target's first child. The camera takes the icon's world x and y and
            // keeps its resting z, so a ray from the screen's centre runs straight through the
            // icon.
            Vector3 icon = target.transform.GetChild(0).position;
            Camera.main.transform.localPosition = new Vector3(icon.x, icon.y, Scene.Rest.z);
        }
        else if (command == "found")
        {
            target.GetComponent<ImageTargetBehaviour>().OnTargetFound();
        }
        else
        {
            target.GetComponent<ImageTargetBehaviour>().OnTargetLost();
        }
    }

    static void Show(Transform shown, int depth)
    {
        GameObject o = shown.gameObject;
        // Each line is indented two spaces per depth and shows the object's name, " inactive" when
        // activeSelf is false, its local position and its scale. It then lists every component
        // after the first, which is the Transform, with its public instance fields of the kinds
        // Plain accepts.
        Console.WriteLine(new string(' ', depth * 2) + o.name + (o.activeSelf ? "" : " inactive") + " " + shown.localPosition + " " + shown.localScale
            + string.Concat(o.GetComponents<Component>().Skip(1).Select(c => " " + c.GetType().Name + "{" + string.Join(", ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => Plain(f.FieldType)).Select(f => f.Name + "=" + Value(f.GetValue(c)))) + "}")));
        for (int i = 0; i < shown.childCount; i++)
        {
            Show(shown.GetChild(i), depth + 1);
        }
    }

    /// <summary>
    /// Unity objects and dictionaries also pass, so references print by name and bindings print as
    /// pairs.
    /// </summary>
    static bool Plain(Type type) => type.IsPrimitive || type == typeof(string) || type == typeof(Vector3) || type == typeof(Color)
        || typeof(UnityEngine.Object).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type);

    /// <summary>
    /// A dictionary prints as "key-&gt;value" pairs joined by spaces. Other values are formatted in
    /// the invariant culture, so decimals always print with a point.
    /// </summary>
    static string Value(object value) => value is IDictionary bindings
        ? string.Join(" ", bindings.Keys.Cast<object>().Select(key => key + "->" + bindings[key]))
        : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
}
