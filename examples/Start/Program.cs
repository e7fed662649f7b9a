// The start: does the host's part and no more. It makes the first scene's object (a GameObject
// holding LogoSceneController), lets the stand-in engine's frame loop run it, and prints the scene
// that the game loads next and the game time when it loaded.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        string loadedScene = null;
        float loadedAt = 0f;
        SceneManager.sceneLoaded += (scene, mode) => { loadedScene = scene.name; loadedAt = Time.time; };

        var logo = new GameObject("LogoScene");
        logo.AddComponent<LogoSceneController>();
        EngineLoop.Step();
        Console.WriteLine("Started the logo scene; cursor visible: " + Cursor.visible);

        if (!EngineLoop.RunUntil(() => loadedScene != null, 60f))
        {
            Console.WriteLine("No scene was loaded within 60 s of game time.");
            return 1;
        }
        Console.WriteLine($"Loaded scene \"{loadedScene}\" at {loadedAt:F2} s of game time.");
        return 0;
    }
}
