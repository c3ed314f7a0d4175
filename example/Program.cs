// The start: builds the market scene, then plays the commands typed on standard input, one a line,
// as the player's input, and prints what they show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        MarketScene.Build();
        // The first frame starts the scene; a saved game is loaded one frame in.
        Engine.Frame();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Execute(line));
        }
        Engine.Quit();
    }

    /// <summary>
    /// Runs one command and returns what it prints; an unknown command or name gives a short error.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return "";
                case "show":
                    return MarketScene.Show();
                case "wait":
                    Engine.Run(Number(words[1]));
                    return "";
                case "press":
                    Engine.Press(words[1]);
                    break;
                case "walk":
                    GameObject.FindGameObjectWithTag("Player").transform.position = MarketScene.Find(words[1]).transform.position;
                    break;
                case "click":
                    Button button = MarketScene.Find(words[1]).GetComponent<Button>() ?? throw new ArgumentException(words[1] + " is no button");
                    if (button.interactable && button.gameObject.activeInHierarchy)
                        button.onClick.Invoke();
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                    return "";
                case "send":
                    MarketScene.Find(words[1]).SendMessage(words[2], words.Length < 4 ? null : words[3].Contains('.') ? Number(words[3]) : int.Parse(words[3]));
                    break;
                case "drag":
                    Drag(MarketScene.Find(words[1]), Number(words[2]), Number(words[3]));
                    break;
                default:
                    return "error: no command " + words[0] + "\n";
            }
            Engine.Frame();
            return "";
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return "error: " + e.Message + "\n";
        }
    }

    // On a slider DX moves the value; other objects get the pointer's drag.
    private static void Drag(GameObject target, float dx, float dy)
    {
        Slider slider = target.GetComponent<Slider>();
        if (slider != null)
            slider.value += dx;
        foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
            handler.OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
