/*
 * Loads the scene, then reads standard input one line at a time, splits each line into words and
 * dispatches on the first word. Commands that drive input press or release keys through Input,
 * step the engine and then print the frame count. The point, spawn, show and list commands, and
 * unknown ones, print a result and return without stepping. A line with a bad number, an unknown
 * key name or too few words is reported as a bad command, and the loop goes on. Name lookups go
 * through nearest.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the scene, then runs frames and turns the typed commands into keys and mouse, one command
/// a line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Console.WriteLine("Scene loaded. Commands: step N, key K[+K] N, point NAME [X Z], click B N, drag DX DY N, scroll V, spawn PATH X Z, send NAME METHOD, show NAME, list TEXT");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces act as one separator. A blank line gives no
            // words and is skipped.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                run(w);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    /// <summary>
    /// The word at index i, or 1 when the command stops before it. So "step" alone advances one
    /// frame, and "key W 10" holds W for 10 frames.
    /// </summary>
    static int count(string[] w, int i) { return w.Length > i ? int.Parse(w[i]) : 1; }
    /// <summary>
    /// InvariantCulture makes "1.5" parse the same under any system locale.
    /// </summary>
    static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void run(string[] w)
    {
        switch (w[0])
        {
            case "step":
                Engine.Step(count(w, 1));
                break;
            case "key":
                // Keys joined by '+' are pressed together, and their names match KeyCode members
                // without regard to case. For example, "key w+leftshift 5" holds both keys for 5
                // frames.
                hold(w[1].Split('+').Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray(), count(w, 2));
                break;
            case "click":
                // Buttons are counted from Mouse0, so "click 1 3" holds the key one past Mouse0
                // for 3 frames.
                hold(new[] { KeyCode.Mouse0 + int.Parse(w[1]) }, count(w, 2));
                break;
            case "scroll":
                Input.Scroll(number(w[1]));
                // One frame is stepped so scripts see the scroll value.
                Engine.Step();
                break;
            case "drag":
                int frames = count(w, 3);
                Input.Press(KeyCode.Mouse0);
                for (int i = 0; i < frames; i++)
                {
                    // The move DX, DY is split evenly over the frames. For example, "drag 100 0 4"
                    // moves the mouse 25 units in x on each of 4 frames, with Mouse0 held
                    // throughout.
                    Input.mousePosition += new Vector3(number(w[1]), number(w[2]), 0) / frames;
                    Engine.Step();
                }
                Input.Release(KeyCode.Mouse0);
                // An extra frame lets scripts see the button already up.
                Engine.Step();
                break;
            case "point":
                point(w);
                // Returning here skips the frame report, since no frame was stepped.
                return;
            case "spawn":
                GameObject g = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(w[1]));
                // X and Z come from the command, and y is 0, the ground level.
                g.transform.position = new Vector3(number(w[2]), 0, number(w[3]));
                Console.WriteLine("spawned " + g.name + " at " + g.transform.position);
                return;
            case "send":
                GameObject target = nearest(w[1]);
                if (target == null) Console.WriteLine("no active object named " + w[1]);
                else target.SendMessage(w[2]);
                break;
            case "show":
                // The remaining words are joined, so names containing spaces can be looked up.
                show(string.Join(" ", w.Skip(1)));
                return;
            case "list":
                // With no filter word, Contains("") matches every object. Only the second word
                // filters, so a filter cannot contain a space.
                foreach (GameObject o in Engine.Objects().Where(o => o.name.Contains(w.Length > 1 ? w[1] : "")))
                {
                    Console.WriteLine(o.name + " " + o.transform.position);
                }
                return;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return;
        }
        // Only commands that break out of the switch reach this line, and all of them have stepped
        // at least one frame.
        Console.WriteLine("frame " + Time.frameCount);
    }

    /// <summary>
    /// The keys are held for the given frames, released, then one more frame runs. So "key W 3"
    /// advances 4 frames in all.
    /// </summary>
    static void hold(KeyCode[] keys, int frames)
    {
        foreach (KeyCode k in keys) Input.Press(k);
        Engine.Step(frames);
        foreach (KeyCode k in keys) Input.Release(k);
        Engine.Step();
    }

    /// <summary>
    /// Of the active objects with this name, the one nearest the Artificer whose collider is
    /// enabled, else the nearest: what a player sees around him.
    /// </summary>
    static GameObject nearest(string name)
    {
        // With no Artificer, distances are measured from the world origin.
        Vector3 p = MainLoop.a == null ? Vector3.zero : MainLoop.a.transform.position;
        return Engine.Objects().Where(o => o.name == name)
            .OrderBy(o => o.GetComponent<Collider>() != null && o.GetComponent<Collider>().enabled ? 0 : 1)
            .ThenBy(o => (o.transform.position - p).sqrMagnitude).FirstOrDefault();
    }

    static void point(string[] w)
    {
        // Coordinates are taken only when there are at least four words and the last two both
        // parse as numbers. Otherwise every word after the command is part of the name, and
        // Input.Point gets null.
        bool at = w.Length > 3 && float.TryParse(w[w.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float z);
        // With coordinates, the command word and the last two words are dropped. For example,
        // "point Tesla Tree 2 3" has 5 words and keeps 2, giving the name "Tesla Tree".
        string name = string.Join(" ", w.Skip(1).Take(w.Length - (at ? 3 : 1)));
        GameObject g = nearest(name);
        if (g == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        Input.Point(g, at ? new Vector3(number(w[w.Length - 2]), 0, number(w[w.Length - 1])) : (Vector3?)null);
        Console.WriteLine("pointing at " + name);
    }

    static void show(string name)
    {
        GameObject g = nearest(name);
        if (g == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        Console.WriteLine(g.name + " at " + g.transform.position);
        // Each component's public instance fields and its properties without index parameters are
        // listed. A getter that throws is skipped, because reflection wraps its exception in
        // TargetInvocationException.
        foreach (Component c in g.GetComponents())
        {
            Console.WriteLine("  " + c.GetType().Name);
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only members declared directly on Component or Object are hidden. Members that
                // come from classes in between are still printed.
                if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
                object value;
                try
                {
                    if (m is FieldInfo f) value = f.GetValue(c);
                    else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) value = p.GetValue(c);
                    else continue;
                }
                catch (TargetInvocationException) { continue; }
                Console.WriteLine("    " + m.Name + " = " + format(value));
            }
        }
    }

    static string format(object v)
    {
        // Unity objects are checked before the plain null test, so they are compared with their
        // own == and otherwise printed by name.
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (v == null) return "null";
        // A string is tested before IEnumerable, since it would otherwise print as a list of
        // characters.
        if (v is string s) return "\"" + s + "\"";
        // A dictionary is tested before IEnumerable, which it also is, so it prints as key-value
        // pairs.
        if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => format(k) + ": " + format(d[k]))) + "}";
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(format)) + "]";
        return v.ToString();
    }
}
