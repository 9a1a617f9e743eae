/*
 * Drives the game from standard input in place of a player and an engine loop. Main first seeds
 * the random generator with 1 so that runs repeat. It then registers and loads the scenes and
 * reads one command per line until the game quits or input ends. Each command becomes a button
 * click, a slider value, a key press or touches set through Input; time then advances and Print
 * writes what the screen holds. Buttons builds the name list that both click and Print use, so a
 * name printed under buttons is the one click accepts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: the console plays the engine's part. It builds the scenes, runs the frames, reads one
// command a line (click NAME, tap X Y, drag X1 Y1 X2 Y2 SECONDS, slide NAME VALUE, esc, wait SECONDS,
// quit) and prints what the screen shows after each; the game's log goes to standard error.
public static class Program
{
    public static void Main()
    {
        Debug.Output = Console.Error;
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Engine.Load("Comics");
        Engine.Run(0.5f);
        Print();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ');
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "click":
                    // FirstOrDefault over the pairs yields a default pair whose Value is null when
                    // no name matches, and the next line reports that case.
                    var button = Buttons().FirstOrDefault(b => b.Key == words[1]).Value;
                    if (button == null) Console.WriteLine("no button " + words[1]);
                    else button.Click();
                    Engine.Run(1);
                    break;
                case "tap":
                    // A tap is one frame with a Began touch. The touches are then cleared so later
                    // frames see no finger.
                    Finger(Point(words, 1), TouchPhase.Began);
                    Input.SetTouches();
                    Engine.Run(0.5f);
                    break;
                case "drag":
                    Finger(Point(words, 1), TouchPhase.Began);
                    // The finger stays at the end point in the Moved phase for the whole SECONDS
                    // of running, then lifts there with one Ended frame.
                    Input.SetTouches(new Touch { position = Point(words, 3), phase = TouchPhase.Moved });
                    Engine.Run(Number(words[5]));
                    Finger(Point(words, 3), TouchPhase.Ended);
                    Input.SetTouches();
                    Engine.Run(0.5f);
                    break;
                case "slide":
                    var slider = UnityEngine.Object.FindObjectsOfType<UISlider>().FirstOrDefault(s => s.name == words[1]);
                    if (slider == null) Console.WriteLine("no slider " + words[1]);
                    else slider.value = Mathf.Clamp01(Number(words[2]));
                    Engine.Run(1);
                    break;
                case "esc":
                    Input.PressKey(KeyCode.Escape);
                    Engine.Run(1);
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("commands: click NAME, tap X Y, drag X1 Y1 X2 Y2 SECONDS, slide NAME VALUE, esc, wait SECONDS, quit");
                    break;
            }
            Print();
        }
        // When input runs out without a quit command, the game is still ended through
        // Application.Quit.
        if (!Engine.HasQuit) Application.Quit();
    }

    /// <summary>
    /// The invariant culture makes 0.5 parse the same in every locale. A word that is not a number
    /// throws here.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Vector2 Point(string[] words, int at) { return new Vector2(Number(words[at]), Number(words[at + 1])); }

    static void Finger(Vector2 position, TouchPhase phase)
    {
        // The touch is held for exactly one frame, so only that frame sees the given phase.
        Input.SetTouches(new Touch { position = position, phase = phase });
        Engine.Frame();
    }

    // Clickable buttons by name; a repeated name gets #2, #3...
    static List<KeyValuePair<string, UIButton>> Buttons()
    {
        // Names are counted in the order FindObjectsOfType returns them, so three clickable
        // buttons named Back become Back, Back#2 and Back#3. Only buttons with canClick set are
        // counted, so a suffix can shift when another button of that name stops being clickable.
        var seen = new Dictionary<string, int>();
        var list = new List<KeyValuePair<string, UIButton>>();
        foreach (var button in UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => b.canClick))
        {
            seen[button.name] = seen.TryGetValue(button.name, out var n) ? n + 1 : 1;
            list.Add(new KeyValuePair<string, UIButton>(seen[button.name] == 1 ? button.name : button.name + "#" + seen[button.name], button));
        }
        return list;
    }

    static void Print()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + (Engine.HasQuit ? " (quit)" : ""));
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)))
            Console.WriteLine("   " + label.name + ": " + label.text);
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<UISlider>())
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "   {0}: {1:0.00}", slider.name, slider.value));
        Console.WriteLine("   buttons: " + string.Join(", ", Buttons().Select(b =>
        {
            var sprite = b.Value.GetComponent<UISprite>();
            // The sprite name is added in brackets only when the button has a UISprite whose
            // spriteName is not empty.
            return b.Key + (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) ? " [" + sprite.spriteName + "]" : "");
        })));
        var camera = Camera.main;
        // Only scenes with a main camera list items; the Level scene tags its player camera
        // MainCamera, and the menu scenes build no camera.
        if (camera == null) return;
        foreach (var item in UnityEngine.Object.FindObjectsOfType<PickableItem>().Where(i => i.GetComponent<BoxCollider>().enabled))
        {
            var point = camera.WorldToScreenPoint(item.transform.position);
            // A positive z keeps points in front of the camera, and the other tests keep them
            // inside the screen. The rounded coordinates printed can then be given to tap.
            if (point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "   item {0} at {1:0} {2:0}", item.name, point.x, point.y));
        }
    }
}
