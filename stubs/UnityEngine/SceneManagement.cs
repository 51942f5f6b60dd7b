// A plain stand-in for the Unity engine's scene loading.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // at the end of the frame, by name in the build list
    public static void LoadScene(string sceneName)
    {
        // A name not in the build list loads nothing here; Unity logs an error instead.
        Engine.nextLevel = Array.IndexOf(Engine.scenes, sceneName);
    }
}
