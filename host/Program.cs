using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads the main menu and runs frames in real time, taking typed commands
/// (one a line) from standard input. Each command runs on the main thread at the start of a frame.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene("MainMenu");
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string command = line.Trim();
                // wait holds the next commands back while the frames go on.
                if (command.StartsWith("wait "))
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(command.Substring(5), System.Globalization.CultureInfo.InvariantCulture)));
                else if (command.Length > 0)
                    EngineHost.Post(() => Run(command));
            }
            EngineHost.Post(EngineHost.Quit);
        }) { IsBackground = true };
        reader.Start();
        // Stops when the game calls Application.Quit, on quit, or when standard input ends.
        EngineHost.RunUntil(() => EngineHost.QuitRequested, float.MaxValue);
        return 0;
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click": EngineHost.Click(rest); break;
                case "type":
                    int space = rest.IndexOf(' ');
                    EngineHost.TypeText(space < 0 ? rest : rest.Substring(0, space), space < 0 ? "" : rest.Substring(space + 1));
                    break;
                case "slide":
                    int last = rest.LastIndexOf(' ');
                    EngineHost.Slide(rest.Substring(0, last), Number(rest.Substring(last + 1)));
                    break;
                case "tap": EngineHost.TapObject(Found(rest)); break;
                case "drag":
                    // drag PATH DX DY: press on the object, move by DX,DY over five frames and let go (a quick one flings).
                    string[] move = rest.Split(' ');
                    var from = EngineHost.ScreenPointOf(Found(string.Join(" ", move[..^2])));
                    EngineHost.Drag(from, from + new Vector3(Number(move[^2]), Number(move[^1])), 5);
                    break;
                case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "pause": EngineHost.Pause(true); break;
                case "resume": EngineHost.Pause(false); break;
                case "show": Show(); break;
                case "quit": EngineHost.Quit(); break;
                default: Console.WriteLine("? commands: click|type|slide|tap|drag PATH, key NAME, pause, resume, wait S, show, quit"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("! " + line + ": " + e.Message);
        }
    }

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    static GameObject Found(string path) => EngineHost.Find(path) ?? throw new ArgumentException("no object " + path);

    static void Show()
    {
        foreach (GameObject root in EngineHost.Roots.ToList())
            Show(root.transform, root.name);
    }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        var text = t.GetComponent<Text>()?.text ?? t.GetComponent<TextMesh>()?.text;
        if (!string.IsNullOrEmpty(text))
            Console.WriteLine(path + ": " + text);
        else if (t.parent != null && t.GetComponent<Button>() == null && (t.childCount > 0 || t.GetComponents<Component>().Length == 1))
            Console.WriteLine(path);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
