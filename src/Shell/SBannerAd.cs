/*
 * Callback types for banner ads: a plain one and one carrying an error message.
 */
namespace Shell
{
    public delegate void BannerAdCallback();
    /// <param name="errorMsg">错误信息</param>
    public delegate void BannerAdErrorCallback(string errorMsg);
}
