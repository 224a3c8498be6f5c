// Host: loads PlayerPrefs, starts Intro and plays the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game as a text-driven loop. Main sets the invariant culture, loads saved preferences
/// from the first argument or playerprefs.txt, registers the scenes, and loads Intro. It then reads
/// standard input until input ends, quit is typed or the game requests quit, and saves the
/// preferences when it stops. Words splits each line and Run dispatches it: advancing frames,
/// feeding key and mouse input, clicking, setting UI values, calling public component methods by
/// reflection, or printing objects with Show. Find resolves names through Path. An error in one
/// command is printed and the loop goes on.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture makes parsed and printed numbers use a dot as the decimal mark on any
        // machine locale. The default thread culture covers threads started later.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
        Scenes.Register();
        Engine.LoadScene("Intro");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = Words(line);
            if (a.Length == 0)
            {
                continue;
            }
            if (a[0] == "quit")
            {
                break;
            }
            try
            {
                Run(a);
            }
            catch (Exception e)
            {
                // Reflection wraps exceptions thrown inside invoked methods in
                // TargetInvocationException, so the inner one is reported. Argument and format
                // errors print only their message, and others add the first stack line.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message + (inner is ArgumentException || inner is FormatException ? "" : " " + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim()));
            }
            // This is checked after every command, so a quit requested by game code ends the loop
            // and still reaches the save below.
            if (Application.quitRequested)
            {
                break;
            }
        }
        PlayerPrefs.Save();
    }

    public static void Run(string[] a)
    {
        // rest joins every word after the command, and but also leaves out the last word, which
        // slider, toggle and dropdown read as the value. For example, slider settings/sfx 0.5
        // gives but settings/sfx and last 0.5.
        string rest = string.Join(" ", a.Skip(1));
        string but = string.Join(" ", a.Skip(1).Take(a.Length - 2));
        string last = a[a.Length - 1];
        switch (a[0])
        {
            case "frames":
                int n = int.Parse(a[1]);
                for (int i = 0; i < n; i++)
                {
                    Engine.Frame();
                }
                break;
            case "hold":
                Input.Hold(Key(a[1]));
                break;
            case "release":
                Input.Release(Key(a[1]));
                break;
            case "press":
                Input.Press(Key(a[1]));
                break;
            case "mouse":
                Input.SetMousePosition(new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0));
                break;
            case "scroll":
                Input.Scroll(float.Parse(a[1]));
                break;
            case "click":
                Engine.Click(Find(rest));
                break;
            case "button":
                // The Component.Method word is the first one from index 2 that contains a dot, so
                // the object name may span several words. For example, button new game ButtonDo.M
                // 1 gives m 3, the name new game, and one argument, 1.
                int m = Array.FindIndex(a, 2, s => s.Contains('.'));
                if (m < 0)
                {
                    throw new ArgumentException("usage: button NAME Component.Method [ARG...]");
                }
                GameObject go = Find(string.Join(" ", a.Skip(1).Take(m - 1)));
                string[] cm = a[m].Split('.');
                // The type is matched by simple name across all loaded assemblies; the first
                // Component-derived match wins.
                Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(x => x.GetTypes()).FirstOrDefault(t => t.Name == cm[0] && typeof(Component).IsAssignableFrom(t));
                object comp = type == null ? null : typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
                // The second test catches a destroyed component that reflection still returns,
                // because UnityEngine.Object's overloaded == makes it equal null.
                if (comp == null || (comp is Component c && c == null))
                {
                    throw new ArgumentException(go.name + " has no " + cm[0]);
                }
                string[] args = a.Skip(m + 1).ToArray();
                // Overloads are told apart only by parameter count, and the first public instance
                // method with that name and count is used.
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == args.Length);
                if (method == null)
                {
                    throw new ArgumentException(cm[0] + " has no public " + cm[1] + " taking " + args.Length + " arguments");
                }
                // Each word is converted to its parameter's type with the invariant culture, so a
                // parameter can only be a type that Convert.ChangeType can produce from a string.
                object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object result = method.Invoke(comp, values);
                if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine(cm[0] + "." + cm[1] + " = " + result);
                }
                break;
            case "slider":
                Find(but).GetComponent<Slider>().value = float.Parse(last);
                break;
            case "toggle":
                Find(but).GetComponent<Toggle>().isOn = last == "on";
                break;
            case "dropdown":
                Find(but).GetComponent<TMP_Dropdown>().value = int.Parse(last);
                break;
            case "show":
                // With no argument, every scene root is listed. With one, only the found object is
                // listed, and its own sprite is printed first.
                IEnumerable<GameObject> roots = a.Length > 1 ? new[] { Find(rest) } : Engine.Roots;
                foreach (GameObject r in roots)
                {
                    if (!r.activeInHierarchy)
                    {
                        Console.WriteLine(r.name + ": inactive");
                        continue;
                    }
                    // When there is no argument, sprites are skipped. When an object has both a
                    // SpriteRenderer and an Image, the SpriteRenderer's sprite is shown.
                    Sprite sprite = a.Length == 1 ? null : r.GetComponent<SpriteRenderer>()?.sprite ?? r.GetComponent<Image>()?.sprite;
                    if (sprite != null)
                    {
                        Console.WriteLine(r.name + ": sprite " + sprite.name);
                    }
                    Show(r, r.name);
                }
                break;
            case "achievements":
                Console.WriteLine("achievements: " + (Steamworks.SteamUserStats.Unlocked.Count == 0 ? "none" : string.Join(", ", Steamworks.SteamUserStats.Unlocked)));
                break;
            default:
                Console.WriteLine("error: unknown command " + a[0]);
                break;
        }
    }

    public static string[] Words(string line)
    {
        // A double-quoted run becomes one word with its quotes stripped, so click "new game"
        // yields click and new game. An unclosed quote is matched by \S+ and then trimmed off.
        return Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(w => w.Value.Trim('"')).ToArray();
    }

    static KeyCode Key(string name)
    {
        // Parsing ignores case, so space and SPACE both work. An unknown name throws
        // ArgumentException, which Main prints without a stack line.
        return Enum.Parse<KeyCode>(name, true);
    }

    static GameObject Find(string name)
    {
        // A trailing #k picks the k-th match, counting from 1. A name that starts with # or has a
        // non-numeric suffix is used whole.
        int nth = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int k))
        {
            nth = k;
            name = name.Substring(0, hash);
        }
        // A match is either the full path or a suffix that starts after a slash, so play and
        // intro/endscreen/play both reach the same button. Active objects sort first, and because
        // OrderBy is stable, ties keep Engine.Objects order.
        List<GameObject> found = Engine.Objects.Where(g => Path(g) == name || Path(g).EndsWith("/" + name)).OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
        if (nth < 1 || nth > found.Count)
        {
            throw new ArgumentException("no object named " + name + (found.Count > 0 ? " #" + nth + " (there are " + found.Count + ")" : ""));
        }
        return found[nth - 1];
    }

    static string Path(GameObject g)
    {
        // (Clone) is stripped so instantiated copies answer to their template's name.
        string p = g.name.Replace("(Clone)", "");
        return g.transform.parent == null ? p : Path(g.transform.parent.gameObject) + "/" + p;
    }

    /// <summary>
    /// Prints g's nonempty text, slider value and range, and toggle state, then recurses through
    /// its children in order while extending the slash path. A child whose activeSelf is false is
    /// skipped along with its whole subtree.
    /// </summary>
    static void Show(GameObject g, string path)
    {
        if (!g.activeSelf)
        {
            return;
        }
        TMP_Text text = g.GetComponent<TMP_Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            Console.WriteLine(path + ": " + text.text);
        }
        Slider slider = g.GetComponent<Slider>();
        if (slider != null)
        {
            Console.WriteLine(path + ": slider " + slider.value + " (" + slider.minValue + ".." + slider.maxValue + ")");
        }
        Toggle toggle = g.GetComponent<Toggle>();
        if (toggle != null)
        {
            Console.WriteLine(path + ": toggle " + (toggle.isOn ? "on" : "off"));
        }
        for (int i = 0; i < g.transform.childCount; i++)
        {
            GameObject child = g.transform.GetChild(i).gameObject;
            Show(child, path + "/" + child.name);
        }
    }
}
