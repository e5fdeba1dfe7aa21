// The host: it plays Unity's part for the scripts in src/. It registers the prefabs, builds each
// scene when it is loaded, starts with SplashScene, runs about 30 frames a second of real time and
// reads typed commands, one a line (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 30f;
    /// <summary>How many times faster than real time the frames run (HOST_SPEED, default 1).</summary>
    public static float Speed = float.Parse(Environment.GetEnvironmentVariable("HOST_SPEED") ?? "1", CultureInfo.InvariantCulture);

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.Write(Run(line));
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Prefabs.Register();
        Engine.Start("SplashScene");
    }

    public static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 1; i <= frames; i++)
        {
            Engine.Frame(FrameTime);
            double due = i * FrameTime * 1000 / Speed;
            double late = due - clock.Elapsed.TotalMilliseconds;
            if (late > 1) System.Threading.Thread.Sleep((int)late);
        }
    }

    /// <summary>Carries out one command and gives back what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    return "";
                case "show":
                    return Show();
                case "click":
                    return Input(Click(words[1]));
                case "type":
                    Get<Text>(words[1]).text = string.Join(" ", words.Skip(2));
                    return Input("");
                case "slide":
                    Get<Slider>(words[1]).value = Number(words[2]);
                    return Input("");
                case "down":
                case "drag":
                case "up":
                    return Input(Pointer(words));
            }
            return "unknown command: " + words[0] + "\n";
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "cannot: " + line + " (" + e.Message + ")\n";
        }
        catch (Exception e)
        {
            // As Unity's event system does, a script's fault is logged and the game goes on.
            UnityEngine.Debug.LogError(e);
            return "";
        }
    }

    /// <summary>A touch is taken in a frame: the frame runs after it.</summary>
    static string Input(string output)
    {
        Wait(FrameTime);
        return output;
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static IEnumerable<GameObject> Objects()
    {
        return Engine.SceneObjects().Where(go => go.activeInHierarchy).ToList();
    }

    public static GameObject Find(string name)
    {
        GameObject go = Objects().FirstOrDefault(o => o.name == name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    static T Get<T>(string name) where T : Component
    {
        T c = Find(name).GetComponent<T>();
        if (c == null) throw new ArgumentException(name + " has no " + typeof(T).Name);
        return c;
    }

    /// <summary>A touch reaches an object while every CanvasGroup above it blocks raycasts and the
    /// scene's EventSystem is on.</summary>
    static bool Reachable(GameObject go)
    {
        EventSystem events = UnityEngine.Object.FindObjectOfType(typeof(EventSystem)) as EventSystem;
        if (events == null || !events.enabled) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.blocksRaycasts) return false;
        }
        return true;
    }

    static string Click(string name)
    {
        Button button = Get<Button>(name);
        if (!button.interactable || !button.enabled || !Reachable(button.gameObject)) return name + " does not take the click\n";
        button.onClick.Invoke();
        return "";
    }

    static string Pointer(string[] words)
    {
        EventTrigger trigger = Get<EventTrigger>(words[1]);
        if (!Reachable(trigger.gameObject)) return words[1] + " does not take the touch\n";
        EventTriggerType type = words[0] == "down" ? EventTriggerType.PointerDown : words[0] == "up" ? EventTriggerType.PointerUp : EventTriggerType.Drag;
        PointerEventData data = new PointerEventData(null)
        {
            position = new Vector2(Number(words[2]), Number(words[3])),
            pointerId = words.Length > 4 ? int.Parse(words[4]) : 0,
        };
        foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
        {
            if (entry.eventID == type) entry.callback.Invoke(data);
        }
        return "";
    }

    /// <summary>The screen: the scene, the active UI and every active tagged object in the world.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + Engine.SceneName + "\n");
        foreach (GameObject go in Objects())
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) s.Append("text ").Append(go.name).Append(": ").Append(text.text).Append('\n');
            Button button = go.GetComponent<Button>();
            if (button != null) s.Append("button ").Append(go.name).Append(button.interactable ? "" : " (off)").Append('\n');
            Graphic image = (Graphic)go.GetComponent<Image>() ?? go.GetComponent<RawImage>();
            if (image != null && go.transform is RectTransform rect)
            {
                s.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2:0.##}x{3:0.##}\n", image is Image ? "image" : "rawimage", go.name, rect.sizeDelta.x, rect.sizeDelta.y);
            }
            if (go.tag == "Untagged") continue;
            s.Append(go.tag).Append(' ').Append(go.name).Append(" at ").Append(go.transform.position);
            Animator animator = go.GetComponent<Animator>();
            if (animator != null)
            {
                s.Append(" anim ").Append(animator.CurrentState);
                foreach (KeyValuePair<string, bool> b in animator.Bools) if (b.Value) s.Append(' ').Append(b.Key);
            }
            s.Append('\n');
        }
        return s.ToString();
    }
}
