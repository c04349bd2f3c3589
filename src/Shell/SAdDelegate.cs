/*
 * Banner position values plus callbacks for leaving an ad, one of which receives an error code.
 */
using UnityEngine;
namespace Shell
{
    /// <summary>
    /// Top is 0 and Bottom is 1, fixed explicitly on an int base.
    /// </summary>
    public enum AdPosition : int
    {
        Top = 0,
        Bottom = 1,
    };
    public delegate void ExitAdBridgeCallback();
    /**
     * <param name="errorCode">错误编号</param>
     * */
    public delegate void ExitAdErrorCallback(int errorCode);
}
