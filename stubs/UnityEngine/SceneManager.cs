// Stands in for the Unity engine: scenes, which the host registers by name and builds in code.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object other) => other is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        // The load waits for the end of the frame.
        public static void LoadScene(string sceneName) =>
            Engine.next = Engine.scenes.ContainsKey(sceneName) ? sceneName : throw new System.ArgumentException($"Scene '{sceneName}' couldn't be loaded");

        // Answers for the loaded scene only.
        public static Scene GetSceneByName(string name) => name == Engine.scene ? new Scene { name = name } : default;

        public static Scene GetActiveScene() => new() { name = Engine.scene };
    }
}
