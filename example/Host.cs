// The start: plays the part of the Unity player. It builds the Menu and World scenes (Scenes.cs),
// loads Menu, runs frames, takes one command a line from standard input and prints the screen on
// "show". The first argument is the save folder that Application.persistentDataPath names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    public Host(string saveFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        Engine.AddScene("Menu", Scenes.Menu);
        Engine.AddScene("World", Scenes.World);
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    public static void Main(string[] args)
    {
        var host = new Host(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(host.Run(line));
    }

    /// <summary>Runs one command; each but show is followed by one frame. Returns what it prints.</summary>
    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "show": return Show();
                case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1); break;
                case "type": Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2)); break;
                case "key": foreach (var key in words.Skip(1)) Input.Tap(Enum.Parse<KeyCode>(key)); break;
                case "hold": Input.Hold(Enum.Parse<KeyCode>(words[1])); break;
                case "release": Input.Release(Enum.Parse<KeyCode>(words[1])); break;
                case "axis": Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words.Last())); break;
                case "touch": Engine.Touch(Find(words[1]), Find(words[2])); break;
                case "wait":
                    for (int frames = (int)Math.Round(Number(words[1]) / Time.deltaTime); frames > 1; frames--) Engine.Frame();
                    break;
                default: return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e)
        {
            return e.Message + "\n";
        }
        Engine.Frame();
        return "";
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Active objects not under a CanvasGroup at alpha 0, depth first, with their depth.</summary>
    public static IEnumerable<(GameObject gameObject, int depth)> Shown()
    {
        var stack = new Stack<(GameObject, int)>(Engine.Roots.AsEnumerable().Reverse().Select(r => (r, 0)));
        while (stack.Count > 0)
        {
            var (gameObject, depth) = stack.Pop();
            if (!gameObject.activeSelf || gameObject.GetComponent<CanvasGroup>()?.alpha == 0) continue;
            yield return (gameObject, depth);
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                stack.Push((gameObject.transform.GetChild(i).gameObject, depth + 1));
        }
    }

    static IEnumerable<GameObject> Named(string name) => Shown().Select(s => s.gameObject).Where(o => o.name == name);

    /// <summary>The Nth shown object of that name.</summary>
    public GameObject Find(string name, int n = 1)
    {
        return Named(name).ElementAtOrDefault(n - 1)
            ?? throw new ArgumentException($"nothing shown is named {name} ({n})");
    }

    /// <summary>A button takes clicks while it and every CanvasGroup above it are interactable.</summary>
    static bool Interactable(GameObject gameObject)
    {
        for (var t = gameObject.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
        }
        return gameObject.GetComponent<Button>().interactable;
    }

    void Click(string name, int n)
    {
        var target = Named(name).Where(o => o.GetComponent<Button>() != null || o.GetComponent<IPointerClickHandler>() != null)
            .ElementAtOrDefault(n - 1) ?? throw new ArgumentException($"nothing shown named {name} ({n}) takes clicks");
        if (target.GetComponent<Button>() == null)
            target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        else if (Interactable(target))
            target.GetComponent<Button>().onClick.Invoke();
        else
            throw new ArgumentException(name + " is not interactable");
    }

    public string Show()
    {
        var screen = new StringBuilder();
        foreach (var (gameObject, depth) in Shown())
        {
            screen.Append(' ', depth * 2).Append(gameObject.name);
            var text = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<InputField>()?.text;
            if (text != null) screen.Append(" \"").Append(text).Append('"');
            if (gameObject.GetComponent<Button>() != null) screen.Append(Interactable(gameObject) ? " [button]" : " [button off]");
            if (gameObject.GetComponent<Image>() != null && gameObject.transform.localScale.x != 1)
                screen.Append(" x").Append(gameObject.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
            if (!(gameObject.transform is RectTransform)) screen.Append(" at ").Append(gameObject.transform.position);
            screen.AppendLine();
        }
        return screen.ToString();
    }
}
