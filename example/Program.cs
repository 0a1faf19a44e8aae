// The start: plays Unity's part for the game on the stand-in engine. It builds the scenes, steps the
// frames and passes the player's input in, read as commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FrameTime = 1f / 30f;

    public static void Main()
    {
        Scenes.Add();
        SceneManager.LoadSceneAsync(GameValidator.BootScene, LoadSceneMode.Additive);
        Host.Step(FrameTime);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !Run(line.Trim()))
            {
                break;
            }
        }
    }

    // runs one command; false when the program should end
    public static bool Run(string line)
    {
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(name, CultureInfo.InvariantCulture));
                return true;
            case "click":
                Button button = Find<Button>(name, words.Length > 2 ? int.Parse(words[2]) : 1);
                if (button != null)
                {
                    button.OnPointerClick(new PointerEventData(EventSystem.current));
                }
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
                break;
            case "axis":
                // a touch button on screen is held down (any value) or let go (0); else the keyboard's axis is held
                float value = float.Parse(words[2], CultureInfo.InvariantCulture);
                AxisButton touch = Listed<AxisButton>(name).FirstOrDefault(b => b.isActiveAndEnabled);
                if (touch == null)
                {
                    Input.SetAxis(name, value);
                }
                else if (value != 0f)
                {
                    touch.OnPointerDown(new PointerEventData(EventSystem.current));
                }
                else
                {
                    touch.OnPointerUp(new PointerEventData(EventSystem.current));
                }
                break;
            case "slider":
                Slider slider = Find<Slider>(name);
                if (slider != null)
                {
                    slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                }
                break;
            case "show":
                string[] shown = Listed<TextMeshProUGUI>(name).Select(t => t.isActiveAndEnabled ? t.text : "-").Concat(Listed<Slider>(name)
                    .Select(s => s.isActiveAndEnabled ? s.value.ToString("0.##", CultureInfo.InvariantCulture) : "-")).ToArray();
                Console.WriteLine(name + ": " + (shown.Any(s => s != "-") ? string.Join(" | ", shown) : "(not on screen)"));
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return true;
        }
        Host.Step(FrameTime);
        return !Application.QuitRequested;
    }

    public static void Wait(float seconds)
    {
        for (float t = 0f; t < seconds && !Application.QuitRequested; t += FrameTime)
        {
            Host.Step(FrameTime);
        }
    }

    // the objects of that name whose parent is on screen, in hierarchy order; hidden ones keep their place ("-")
    static List<T> Listed<T>(string name) where T : Behaviour
    {
        return GameObject.Live.Where(go => string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase) && (go.transform.parent ?? go.transform).gameObject.activeInHierarchy)
            .Select(go => go.GetComponent<T>()).Where(c => c != null).OrderBy(c => Order(c.transform), StringComparer.Ordinal).ToList();
    }

    static string Order(Transform t)
    {
        return t.parent == null ? GameObject.Live.IndexOf(t.gameObject).ToString("D6") : Order(t.parent) + "/" + t.GetSiblingIndex().ToString("D4");
    }

    // the index-th (from 1) object of that name, when it is on screen now
    static T Find<T>(string name, int index = 1) where T : Behaviour
    {
        T found = Listed<T>(name).ElementAtOrDefault(index - 1);
        if (found == null || !found.isActiveAndEnabled)
        {
            Console.WriteLine("no " + typeof(T).Name + " named " + name + " on screen");
            return null;
        }
        return found;
    }
}
