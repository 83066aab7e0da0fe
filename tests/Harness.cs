using System;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh engine with its own PlayerPrefs file, and drives it.</summary>
public abstract class Harness : IDisposable
{
    protected Harness()
    {
        EngineHost.Reset();
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "roulette-test-prefs-" + Guid.NewGuid().ToString("N"));
        Scenes.RegisterAll();
    }

    protected void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Frame(0.02f);
    }

    /// <summary>Runs frames in real time until the condition holds (web and socket answers), or fails.</summary>
    protected void Until(Func<bool> condition, float seconds = 15f)
    {
        Assert.True(EngineHost.RunUntil(condition, seconds), "timed out");
    }

    /// <summary>Loads the menu and lets GoTOLoginScreen run.</summary>
    protected void StartMenu()
    {
        Load("MainMenu");
        EngineHost.Advance(0.6f);
    }

    protected static GameManeger Gm => GameManeger.SharedInstance;

    /// <summary>The signed-in user's chips as the game server holds them.</summary>
    protected static long ServerChips()
    {
        using var http = new HttpClient();
        var request = new HttpRequestMessage(HttpMethod.Post, ServerSetting.Apply(WebServices.instance.BaseUrl + "getUserDetails"))
        {
            Content = new StringContent("{\"userId\":\"" + Gm.USER_ID + "\"}", Encoding.UTF8, "application/json")
        };
        request.Headers.Add("token", Gm.Token);
        return (long)JObject.Parse(http.Send(request).Content.ReadAsStringAsync().Result)["resultObject"]["chips"];
    }

    protected static GameObject Find(string path) => EngineHost.Find(path);

    protected static bool Active(string path) => Find(path).activeInHierarchy;

    protected static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;

    protected static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        EngineHost.Frame(0.02f);
    }

    protected static void Click(string path) => EngineHost.Click(path);

    public virtual void Dispose()
    {
        EngineHost.Reset();
        if (File.Exists(EngineHost.PrefsPath))
            File.Delete(EngineHost.PrefsPath);
    }
}
