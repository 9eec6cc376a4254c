// The start: registers the scenes, loads MainScene and plays the game from commands read from standard
// input, one a line, until the input ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Load("MainScene");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // The scene loads at the end of the first frame, and its scripts start in the second.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
        if (command == "click" && words.Length == 2 && Scenes.Buttons.TryGetValue(name, out Action click))
        {
            // A frame first, so that a scene that has just loaded has started before it is clicked.
            Engine.Frame();
            try { click(); } catch (Exception e) { Console.WriteLine("exception: " + e); }
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(name, out KeyCode key))
        {
            Engine.Press(key);
            Engine.Frame();
        }
        else if (command == "axis" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            Engine.SetAxis(name, value);
        else if (command == "wait" && words.Length == 2 && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Engine.Run(seconds);
        else if (command == "show" && words.Length == 1)
            Show();
        else if (command != "")
            Console.WriteLine("usage: click NAME | key NAME | axis NAME VALUE | wait SECONDS | show");
    }

    // What the screen would show: each active object with a renderer, sprite or label.
    static void Show()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            string text = go.GetComponent<UILabel>()?.text ?? go.GetComponent<UISprite>()?.spriteName ?? go.GetComponent<Image>()?.sprite?.name;
            if (text != null || go.GetComponent<Renderer>() != null)
                Console.WriteLine(FormattableString.Invariant($"{go.name} ({t.position.x:0.##}, {t.position.y:0.##}) {text?.Replace('\n', ' ')}").TrimEnd());
        }
    }
}
