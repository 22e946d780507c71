// Part of the stand-in for the Unity engine (see UnityEngine.cs).
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The scene swaps at the end of the frame.
    public static void LoadScene(string sceneName)
    {
        Engine.nextScene = sceneName;
    }
}
