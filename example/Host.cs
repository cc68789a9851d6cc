// The example host: it does the Unity player's part for the game's scripts. It registers the
// scenes, loads build index 0 and plays frames from typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The frame length handed to every Player.Frame call made here.
    /// </summary>
    const float Step = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        // Stops at Player.quitting, at the end of input, or on a line that reads quit once the
        // spaces around it are trimmed; every other line goes to Do, blank ones included.
        while (!Player.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Do(line);
            }
            catch (FormatException)
            {
                // Only bad numbers from float.Parse or int.Parse are caught, and any other
                // exception ends Main; a command that throws here skips its frames, so move with a
                // bad x sets no position and runs no Settle.
                Console.WriteLine("not a number in: " + line);
            }
        }
    }

    /// <summary>Registers the build list and loads build index 0, as the player does on launch.</summary>
    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Settle();
    }

    /// <summary>Runs frames until one ends without loading a scene, so a new scene has started.</summary>
    static void Settle()
    {
        while (Player.Frame(Step)) { }
    }

    /// <summary>Runs one typed command; a command that changes something is followed by frames.</summary>
    public static void Do(string line)
    {
        // A double-quoted run becomes one word without its quotes, so names with spaces can be
        // typed: click "Level 3" OnClick splits into click, Level 3 and OnClick.
        var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        if (words.Length == 0) return;
        if (words[0] == "wait" && words.Length == 2)
        {
            Player.Run(Number(words[1]));
            return;
        }
        // A key name that Enum.TryParse rejects falls through to the later branches and ends as
        // unknown command. A known key is pressed, then one frame runs so the scripts see it, and
        // Settle runs after that.
        if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            Player.Press(key);
            Player.Frame(Step);
            Settle();
            return;
        }
        var target = words.Length > 1 ? Player.Lookup(words[1]) : null;
        // The bool conversion of Object also treats a destroyed object as missing.
        if (new[] { "click", "set", "move", "show" }.Contains(words[0]) && !target)
        {
            Console.WriteLine("no object named " + (words.Length > 1 ? words[1] : "(none)"));
            return;
        }
        // The optional fourth word is sent to the method as an int; with only three words, null is
        // sent.
        if (words[0] == "click" && words.Length is 3 or 4) target.SendMessage(words[2], words.Length == 4 ? int.Parse(words[3]) : null);
        else if (words[0] == "set" && words.Length == 3) Set(target, words[2]);
        else if (words[0] == "move" && words.Length == 5) target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
        else if (words[0] == "show" && words.Length == 2) Console.WriteLine(Show(target));
        else Console.WriteLine("unknown command: " + line);
        // Frames follow every command except show, even an unknown command or a set that found no
        // control.
        if (words[0] != "show") Settle();
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same in every locale; a bad word throws
    /// FormatException, which Main reports.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Set(GameObject target, string value)
    {
        Scrollbar scrollbar = target.GetComponent<Scrollbar>();
        Slider slider = target.GetComponent<Slider>();
        Toggle toggle = target.GetComponent<Toggle>();
        // Only the first control found is set, checked in the order Scrollbar, Slider, Toggle. The
        // toggle turns on only for exactly 1 or true, so True turns it off.
        if (scrollbar) scrollbar.value = Number(value);
        else if (slider) slider.value = Number(value);
        else if (toggle) toggle.isOn = value == "1" || value == "true";
        else Console.WriteLine(target.name + " has no Scrollbar, Slider or Toggle");
    }

    static string Show(GameObject target)
    {
        // The active state comes first and the position last, with one part between them for each
        // UI component the object has.
        var parts = new List<string> { target.activeInHierarchy ? "active" : "inactive" };
        Text text = target.GetComponent<Text>();
        Image image = target.GetComponent<Image>();
        Scrollbar scrollbar = target.GetComponent<Scrollbar>();
        Slider slider = target.GetComponent<Slider>();
        Toggle toggle = target.GetComponent<Toggle>();
        Button button = target.GetComponent<Button>();
        if (text) parts.Add("text \"" + text.text + "\" " + text.color);
        if (image) parts.Add("fill " + image.fillAmount + " " + image.color);
        if (scrollbar) parts.Add("value " + scrollbar.value);
        if (slider) parts.Add("value " + slider.value);
        if (toggle) parts.Add("on " + toggle.isOn);
        if (button) parts.Add("interactable " + button.interactable);
        parts.Add("at " + target.transform.position);
        return target.name + ": " + string.Join(", ", parts);
    }
}
