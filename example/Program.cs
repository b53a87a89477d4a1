/*
 * Drives the game from standard input. It registers the scenes and loads build index 0. Each later
 * line runs as a command: advance frames, release a key, click, call a handler, drag the hall
 * list, or print the live hierarchy. A command with a bad or missing argument throws, and Main
 * prints the error, so one bad line never ends the run.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does Unity's part: loads the opening scene, then reads one UI event a line from standard input.
public static class Program
{
    public static void Main()
    {
        // Register must come before Load, which looks the builder up by index and would otherwise
        // throw for index 0.
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // Call's Invoke wraps a handler's exception, so the inner exception's message is
                // shown when there is one.
                Console.WriteLine("can't do \"" + line.Trim() + "\": " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Execute(string line)
    {
        // Runs of spaces give no empty parts, and a blank line returns at once. A missing argument
        // throws IndexOutOfRangeException, which Main catches.
        string[] part = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (part.Length == 0) return;
        switch (part[0])
        {
        case "wait": Engine.Run(float.Parse(part[1], CultureInfo.InvariantCulture)); break;
        case "key": Engine.ReleaseKey(Enum.Parse<KeyCode>(part[1])); break;
        case "click": Find(part[1]).GetComponent<EventTrigger>().OnPointerClick(new BaseEventData()); break;
        // An optional fourth word becomes one int argument, so "call X M 2" looks for M(int) and
        // "call X M" looks for M().
        case "call": Call(part[1], part[2], part.Length > 3 ? new object[] { int.Parse(part[3]) } : new object[0]); break;
        case "drag": Drag(float.Parse(part[1], CultureInfo.InvariantCulture)); break;
        case "show": Show(); break;
        default: throw new ArgumentException("unknown command");
        }
    }

    // Each part of the path is a name or a child number; the first names an active object.
    public static GameObject Find(string path)
    {
        string[] part = path.Split('/');
        GameObject g = GameObject.Find(part[0]);
        for (int i = 1; i < part.Length && g != null; i++)
        {
            // A numeric part picks a child by index, so Canvas/4 is HallPage as the playing scene
            // builds it. An index past the last child gives null and ends the walk.
            Transform t = int.TryParse(part[i], out int n) ? (n < g.transform.childCount ? g.transform.GetChild(n) : null) : g.transform.Find(part[i]);
            g = t == null ? null : t.gameObject;
        }
        if (g == null || !g.activeInHierarchy) throw new ArgumentException("no active object " + path);
        return g;
    }

    static void Call(string objectName, string methodName, object[] arguments)
    {
        foreach (Component c in Find(objectName).GetComponents<MonoBehaviour>())
        {
            // Type.GetMethod with parameter types matches public methods only. The first
            // component, in GetComponents order, that has a match is the one used.
            MethodInfo method = c.GetType().GetMethod(methodName, Array.ConvertAll(arguments, a => a.GetType()));
            if (method != null) { method.Invoke(c, arguments); return; }
        }
        throw new ArgumentException("no handler " + methodName + " on " + objectName);
    }

    static void Drag(float dx)
    {
        Object[] lists = Object.FindObjectsOfType(typeof(GameList));
        if (lists.Length == 0) throw new ArgumentException("no hall page");
        GameList list = (GameList)lists[0];
        RectTransform content = list.Slider_scrollrect.content;
        list.beginDrag();
        // Only x changes, by dx, and only between beginDrag and endDrag; "drag -300" moves the
        // content 300 units left.
        content.anchoredPosition = new Vector2(content.anchoredPosition.x + dx, content.anchoredPosition.y);
        list.endDrag();
    }

    static void Show()
    {
        foreach (Object o in Object.FindObjectsOfType(typeof(Transform)))
            if (((Transform)o).parent == null) Show((Transform)o, "");
    }

    static void Show(Transform t, string indent)
    {
        // The format 0.# keeps at most one decimal: 12.34 prints as 12.3 and 5 prints as 5.
        string line = indent + t.gameObject.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.#}, {1:0.#})", t.localPosition.x, t.localPosition.y);
        if (t.GetComponent<Text>() != null) line += " \"" + t.GetComponent<Text>().text + "\"";
        if (t.GetComponent<CanvasGroup>() != null) line += string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", t.GetComponent<CanvasGroup>().alpha);
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
    }
}
