/*
 * Defines the four states of a scroll view's loading tip.
 */
using BaseFrame;
namespace BraraNex.UI.SuperScrollView
{
    /// <summary>
    /// None is 0, so a field that is never set reads as None.
    /// </summary>
    internal enum LoadingTipStatus
    { 
        None,
        WaitRelease,
        WaitLoad,
        Loaded,
    }
}
