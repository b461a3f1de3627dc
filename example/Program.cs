// The example does Unity's part: it loads MainMenu, then reads commands from standard input and
// prints the screen after each one. Commands:
//   click Script.Method [argument]   a button's OnClick: calls the method on the active script
//   wait SECONDS                     runs frames
//   enter OBJECT CAR                 the car's collider enters the object's trigger (or hits it)
//   show OBJECT                      the object's components and their public fields
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each input line is run as one command; an exception from a command, such as a missing
    /// argument or a name that matches nothing, prints its message, and the loop goes on until
    /// input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    public static void Start()
    {
        // Reset comes first so that objects, saved preferences and time settings from an earlier
        // run are gone before the scenes are registered.
        Engine.Reset();
        Scenes.Register();
        // LoadScene only names the scene; the first Frame builds MainMenu at its end and wakes its
        // scripts, and the second Frame sends them Start and Update.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Engine.Frame();
    }

    public static string Run(string line)
    {
        // Runs of spaces give no empty words, so "wait   2" still has "2" as its second word.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        switch (words[0])
        {
            case "click":
                Click(words[1], words.Skip(2).ToArray());
                // One frame lets the clicked method's effects run: Start on any new scripts,
                // Update, due coroutines, and at its end any Destroy or scene load the method
                // asked for.
                Engine.Frame();
                break;
            case "wait":
                // Wait runs ceil(seconds / 0.02) frames, so "wait 1" runs 50 frames and "wait
                // 0.03" runs 2.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "enter":
                Engine.Enter(Find(words[1]), Find(words[2]));
                Engine.Frame();
                break;
            case "show":
                // Show returns without running a frame and without printing the screen.
                return Show(Find(words[1]));
            default:
                return "unknown command: " + words[0] + "\n";
        }
        // Every command except show and an unknown one is answered with the whole screen as it now
        // stands.
        return Screen();
    }

    static void Click(string target, string[] given)
    {
        string[] parts = target.Split('.');
        // The script's class is looked up by its full name in the game's assembly, the one that
        // holds Menu, and the first matching component among active objects is called.
        Type type = typeof(Menu).Assembly.GetType(parts[0]);
        Object script = Object.FindObjectsOfType(type).First();
        // OrderBy on a bool puts false first and keeps the rest in order, so an overload whose
        // parameter count equals the number of given words wins; otherwise the first method of
        // that name is used.
        MethodInfo method = type.GetMethods().Where(m => m.Name == parts[1]).OrderBy(m => m.GetParameters().Length != given.Length).First();
        object[] args = method.GetParameters()
            .Select((p, i) => i < given.Length ? Convert.ChangeType(given[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
        // Run logs an exception thrown inside the method to standard error instead of passing it
        // on, so the command still prints the screen.
        Engine.Run(script, method, args);
    }

    static GameObject Find(string name)
    {
        // Only objects active in the hierarchy are searched, in creation order, and the first of
        // that name is taken; with no match First throws.
        return Engine.Objects().First(g => g.name == name);
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // Only roots are printed here; Print walks each root's children.
        foreach (GameObject g in Engine.Objects().Where(g => g.transform.parent == null)) Print(g, string.Empty, screen);
        return screen.ToString();
    }

    static void Print(GameObject g, string indent, StringBuilder screen)
    {
        // An inactive object is skipped together with all its children, so hidden panels appear
        // only once a script activates them.
        if (!g.activeSelf) return;
        screen.Append(indent + g.name);
        Text text = g.GetComponent<Text>();
        if (text != null) screen.Append(": " + text.text);
        Button button = g.GetComponent<Button>();
        if (button != null) screen.Append(button.interactable ? " (on)" : " (off)");
        Image image = g.GetComponent<Image>();
        // A line reads, for example, "  Spec2 fill 0.5" for an image child of a root, or "Level3
        // (off)" for a button that is not interactable.
        if (image != null) screen.Append(" fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture));
        screen.AppendLine();
        foreach (Transform child in g.transform) Print(child.gameObject, indent + "  ", screen);
    }

    static string Show(GameObject g)
    {
        StringBuilder shown = new StringBuilder(g.name + " (tag " + g.tag + ")\n");
        // Every component is listed, the Transform first, each with its public instance fields.
        foreach (Component c in g.GetComponents<Component>())
        {
            shown.AppendLine("  " + c.GetType().Name);
            foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                shown.AppendLine("    " + field.Name + " = " + Format(field.GetValue(c)));
        }
        return shown.ToString();
    }

    static string Format(object value)
    {
        // An engine object is tested through its bool conversion, so one that has been destroyed
        // prints "null" like a missing one.
        if (value is Object o) return o ? o.name : "null";
        // Arrays are formatted element by element with the same rules, so an array of objects
        // prints their names.
        if (value is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }
}
