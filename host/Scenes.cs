using UnityEngine;

/// <summary>The game's three scenes, registered by name with the engine stand-in (the host and the tests both use it).</summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("MainMenu", MainMenuScene.Build);
        EngineHost.RegisterScene("GamePlay", GamePlayScene.Build);
        EngineHost.RegisterScene("Online_Game_Scene", OnlineGameScene.Build);
    }
}
