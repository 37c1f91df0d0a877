// The start: does the engine's part for the game. It loads scene 0 and turns typed lines into input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Play
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Type(line);
        }
    }

    /// <summary>wait S, click [NAME], drag NAME, swipe up|down, key space or show.</summary>
    public static void Type(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : null;
        GameObject target = name == null ? null : GameObject.Find(name);
        switch (words[0])
        {
            case "wait" when float.TryParse(name, out float seconds):
                for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0; frames--)
                {
                    Frame(null);
                }
                break;
            case "click" when name == null || target != null:
                Frame(target, down: true);
                Frame(target, up: true);
                break;
            case "drag" when target != null:
                Frame(null, down: true);
                Frame(target, held: true);
                Frame(null, up: true);
                break;
            case "swipe" when name == "up" || name == "down":
                float move = name == "up" ? 200 : -200;
                Frame(null, down: true);
                Frame(null, held: true, move: move);
                Frame(null, up: true, move: move);
                break;
            case "key" when name == "space":
                Frame(null, key: KeyCode.Space);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("[play] can't: " + line);
                break;
        }
    }

    /// <summary>Runs one frame with the pointer over the object, or over empty space when it is null; nothing runs once the game has quit.</summary>
    static void Frame(GameObject over, bool down = false, bool held = false, bool up = false, float move = 0, KeyCode key = KeyCode.None)
    {
        if (Engine.quit)
        {
            return;
        }
        Input.pointerOver = over;
        Input.mouseDown = down;
        Input.mouseHeld = down || held;
        Input.mouseUp = up;
        Input.mousePosition = new Vector3(480, 270 + move, 0);
        Input.keyDown = key;
        Engine.Frame();
    }

    /// <summary>Prints every active object: name, position, and its text, sprite, light colour, sound playing or filter on.</summary>
    static void Show()
    {
        foreach (GameObject go in Engine.objects.FindAll(o => o.activeSelf))
        {
            Vector3 p = go.transform.position;
            string line = $"{go.name} ({p.x:0.##}, {p.y:0.##})";
            if (go.GetComponent<Text>() is Text text)
            {
                line += " text " + text.text;
            }
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                line += " sprite " + sprite.sprite.name;
            }
            if (go.GetComponent<Light>() is Light light)
            {
                line += $" colour ({light.color.r}, {light.color.g}, {light.color.b})";
            }
            if (go.GetComponent<AudioSource>() is AudioSource source && source.isPlaying)
            {
                line += " playing";
            }
            if (go.GetComponent<AudioLowPassFilter>() is AudioLowPassFilter filter && filter.enabled)
            {
                line += " filter on";
            }
            Console.WriteLine(line);
        }
    }
}
