// Stand-in for Unity: namespaces src/ names in using directives but takes no member from.
namespace UnityEngine.SceneManagement { internal static class SceneManagementMarker { } }
namespace UnityEngine.Networking { internal static class NetworkingMarker { } }
