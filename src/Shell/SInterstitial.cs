/*
 * Callback types for interstitial ads: a plain one and one carrying an error code.
 */
namespace Shell
{
    public delegate void InterstitialAdBridgeCallback();
    /// <param name="errorCode">错误具体编号</param>
    public delegate void InterstitialAdErrorCallback(int errorCode);
}
