// The start: does the host's part. It registers the scenes, loads the one named on the command line
// (default Main), runs a first frame, then turns each typed command into input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Load can find one by name. The first Frame runs before any
    /// input is read. The loop ends when ReadLine returns null at end of input.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Main");
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces never produce empty words, and a blank line
        // ends here with no output.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The object is looked up for any command that has a second word, including wait and
        // notify, which never use it.
        GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
        try
        {
            switch (words[0])
            {
                case "drag":
                    // The words after the name are read as x y pairs: "drag Shirt 0 0 4 2" gives n
                    // = [0, 0, 4, 2] and the points (0,0) and (4,2). No numbers, or an odd count,
                    // throws the FormatException caught below.
                    float[] n = words.Skip(2).Select(Number).ToArray();
                    if (n.Length == 0 || n.Length % 2 == 1) throw new FormatException();
                    if (Exists(target, words[1])) Engine.Drag(target, Enumerable.Range(0, n.Length / 2).Select(i => new Vector2(n[2 * i], n[2 * i + 1])).ToArray());
                    break;
                case "click":
                    if (Exists(target, words[1]) && !Engine.Click(target)) Engine.Print(words[1] + " is not active or not interactable");
                    break;
                case "wait":
                    // A bare "wait" indexes a missing words[1], and that IndexOutOfRangeException
                    // is reported as a bad command.
                    Engine.Run(Number(words[1]));
                    break;
                case "show":
                    if (words.Length == 1) Engine.SceneObjects().ToList().ForEach(o => Engine.Print(Describe(o)));
                    else if (Exists(target, words[1])) Engine.Print(Describe(target));
                    break;
                case "notify":
                    // Each word is split at its first '=' only, so "a=b=c" maps a to "b=c". A word
                    // with no '=' maps to an empty value.
                    var fields = words.Skip(1).Select(w => w.Split('=', 2)).ToDictionary(f => f[0], f => f.Length > 1 ? f[1] : "");
                    Engine.Guard(() => NativeNotificationAgent.NotificationClicked(fields));
                    break;
                default:
                    Engine.Print("unknown command: " + words[0] + " (drag, click, wait, show, notify)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Only format and index errors are turned into this message; any other exception
            // leaves Execute.
            Engine.Print("bad command: " + line + " (drag NAME X Y [X Y ...], wait SECONDS)");
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way on every locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static bool Exists(GameObject target, string name)
    {
        // Unity's bool conversion is false for both null and destroyed objects, so either one
        // reports as missing.
        if (!target) Engine.Print("no object named " + name);
        return target;
    }

    static string Describe(GameObject o)
    {
        string s = o.name + ": active=" + o.activeInHierarchy + " position=" + o.transform.position
            + " parent=" + (o.transform.parent ? o.transform.parent.name : "-");
        Graphic graphic = o.GetComponent<Graphic>();
        // The image fields appear only when the Graphic is an Image. Any other Graphic still
        // reports alpha.
        Image image = graphic as Image;
        if (image) s += " image=" + (image.enabled ? "on" : "off") + " sprite=" + (image.sprite ? image.sprite.name : "-");
        // "0.##" keeps at most two decimals: 0.5 prints "0.5", 1 prints "1", and 0.333 prints
        // "0.33".
        if (graphic) s += " alpha=" + graphic.color.a.ToString("0.##", CultureInfo.InvariantCulture);
        Button button = o.GetComponent<Button>();
        if (button) s += " interactable=" + button.interactable;
        if (o.audio) s += " sound=" + (o.audio.isPlaying ? "playing" : "stopped") + (o.audio.mute ? " muted" : "");
        return s;
    }
}
