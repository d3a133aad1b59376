// Plays the host: lays out each scene, runs the frames and feeds the player's actions.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.sceneLoaded = LayOut;
        SceneManager.LoadScene("START");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Show();
        }
    }

    // One line of the player's: an action and a frame of 0.02 s, or a wait of its seconds.
    public static void Play(string line)
    {
        var words = line.Split(' ');
        var tip = GameObject.Find("button")?.GetComponent<HoverTip>();
        if (words[0] == "click")
        {
            Input.Click(float.Parse(words[1]), float.Parse(words[2]));
        }
        else if (words[0] == "hover")
        {
            tip?.OnPointerEnter(null);
        }
        else if (words[0] == "leave")
        {
            tip?.OnPointerExit(null);
        }
        else if (words[0] != "wait")
        {
            // A button's onClick sends its handler to the UI object.
            GameObject.Find("UI").SendMessage(words[0]);
        }
        for (int i = words[0] == "wait" ? (int)Math.Round(float.Parse(words[1]) / 0.02f) : 1; i > 0; i--)
        {
            Engine.Step(0.02f);
        }
    }

    // Lays out a loaded scene with its scripts and serialized fields.
    public static void LayOut(Scene scene)
    {
        var ui = new GameObject("UI");
        ui.AddComponent<StartButtons>();
        if (scene.name != "GAME")
        {
            return;
        }
        ui.AddComponent<PauseInnit>();
        ui.AddComponent<ResetPosition>().Set("howtoPlay", new GameObject("how to play"));
        var flor = Place("Flor", 0, 0, 1, null);
        flor.AddComponent<Rigidbody2D>();
        Place("death floor", 0, -3, 10, "DEATH");
        var fruit = Place("fruit", 3, 0, 1, "FRUITS");
        var rotten = new GameObject("rotten fruit");
        rotten.SetActive(false);
        var closed = Place("closed window", -3, 0, 1, null);
        var open = Place("open window", -3, 0, 1, "WINDOW");
        open.SetActive(false);
        var fliar = new GameObject("fliar");
        var state = Text("state");
        var end = Text("end");
        var tipText = Text("tip");
        new GameObject("hover manager").AddComponent<HoverManager>().Set("tipText", tipText).Set("tipWindow", tipText.gameObject.AddComponent<RectTransform>());
        new GameObject("button").AddComponent<HoverTip>().Set("tipToShow", "Click where Flor should walk");
        // Flor's scripts name what they share alike.
        foreach (var script in new MonoBehaviour[] { flor.AddComponent<Movement>(), flor.AddComponent<Targets>(), flor.AddComponent<OpenWindow>() })
        {
            script.Set("speed", 3f).Set("fliar", fliar).Set("statetext", state).Set("textinnit", state.gameObject)
                .Set("deadfruits", new[] { fruit, rotten }).Set("openWindow", open).Set("closeWindow", closed)
                .Set("windowOpened", open).Set("windowClosed", closed).Set("windowText", end.gameObject).Set("textEnd", end);
        }
    }

    // A box collider at world point x,y, width by one unit; a tagged one is a trigger.
    public static GameObject Place(string name, float x, float y, float width, string tag)
    {
        var box = new GameObject(name) { tag = tag }.AddComponent<BoxCollider2D>();
        box.transform.position = new Vector3(x, y, 0);
        box.size = new Vector2(width, 1);
        box.isTrigger = tag != null;
        return box.gameObject;
    }

    public static TextMeshProUGUI Text(string name)
    {
        var text = new GameObject(name).AddComponent<TextMeshProUGUI>();
        text.gameObject.SetActive(false);
        return text;
    }

    // What the player sees, Flor in screen points.
    static void Show()
    {
        var line = SceneManager.GetActiveScene().name;
        var flor = GameObject.Find("Flor");
        if (flor != null)
        {
            line += $" | Flor at {flor.transform.position.x * 100:0} {flor.transform.position.y * 100:0}";
        }
        foreach (var name in new[] { "state", "end", "tip" })
        {
            line += GameObject.Find(name) is GameObject shown ? " | " + shown.GetComponent<TextMeshProUGUI>().text : "";
        }
        Console.WriteLine(GameObject.Find("open window") != null ? line + " | window open" : line);
    }
}
