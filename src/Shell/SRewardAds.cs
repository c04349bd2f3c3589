/*
 * Callback types for video ads: an end callback reporting whether the view succeeded and whether
 * the call to action was clicked, plus plain and error variants.
 */
namespace Shell
{
    public delegate void VideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);
    /// <param name="errorCode">错误编号</param>
    public delegate void VideoAdErrorCallback(int errorCode);
    public delegate void VideoAdNormalCallback();
    public delegate void DLVideoAdCallback();
    /// <param name="errorMessage">当前错误信息</param>
    public delegate void DLVideoAdErrorCallback(string errorMessage);
}
