// Stand-in for namespaces the game only imports: each needs one public type so its `using` compiles.
namespace GameAnalyticsSDK
{
    public static class GameAnalyticsSDKNamespace { }
}

namespace BaseFrame
{
    public static class BaseFrameNamespace { }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
}
