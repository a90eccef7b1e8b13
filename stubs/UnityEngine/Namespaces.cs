// Stand-in for Unity: namespaces src/ names in using directives but takes no member from.
namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get { return "Main"; } } }
    public static class SceneManager { public static Scene GetActiveScene() { return new Scene(); } }
}
namespace UnityEngine.Networking { public static class NetworkingMarker { } }
