// Stand-in for Unity namespaces that the game only imports: C# needs one public type in each for the using to resolve.
namespace UnityEngine.SceneManagement { public static class SceneManagementNamespace { } }
namespace UnityEngine.Audio { public static class AudioNamespace { } }
namespace UnityEngine.Advertisements { public static class AdvertisementsNamespace { } }
