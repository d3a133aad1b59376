// Plain stand-in for Unity's scene manager: scenes are not written, the host lays out each one.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    public static Action<Scene> sceneLoaded;
    static Scene active;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string name)
    {
        Engine.objects.ToList().ForEach(Component.Destroy);
        active.name = name;
        sceneLoaded?.Invoke(active);
    }
}
