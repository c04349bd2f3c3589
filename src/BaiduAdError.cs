/*
 * Translates the integer error codes reported by the ad SDK callbacks into short Chinese
 * descriptions for trace logging; the exit, interstitial and video wrappers pass their error codes
 * through GetErrorCode before writing them with BaiduAds.Trace.
 */
using UnityEngine;

public class BaiduAdError
{
    /// <summary>
    /// 客户端网络错误
    /// 客户端发送广告请求时，出现网络错误
    /// </summary>
    private const int NETWORK_ERROR_CODE = 1000;
    /// <summary>
    /// 没有获取到广告数据
    /// 广告位置信息不正确，或者一段时间内获取广告数据失败过多，可能是此广告位已经被封禁
    /// </summary>
    private const int NO_FILL_ERROR_CODE = 1001;
    /// <summary>
    /// 请求接口过于频繁
    /// 重复请求广告的时间小于接口限制
    /// </summary>
    private const int LOAD_TOO_FREQUENTLY_ERROR_CODE = 1002;
    /// <summary>
    /// 每天展示超出限制
    /// 建议对IMEI相同的用户,每天只允许请求一定次数的广告
    /// </summary>
    private const int IMPRESSION_LIMIT_ERROR_CODE = 1003;
    /// <summary>
    /// 服务器错误
    /// 服务器返回错误的应答结果
    /// </summary>
    private const int SERVER_ERROR_CODE = 2000;
    /// <summary>
    /// 服务器网络错误
    /// 服务器发送广告请求时，出现网络错误
    /// </summary>
    private const int INTERNAL_ERROR_CODE = 2001;
    /// <summary>
    /// 获取广告数据超时
    /// 客户端广告展示等待时间过久被净化掉，导致没有拉取到数据的情况。
    /// </summary>
    private const int TIME_OUT_CODE = 3000;
    /// <summary>
    /// 未知错误
    /// </summary>
    private const int UNKNOWN_ERROR_CODE = 3001;

    /// <summary>
    /// Returns the description for a known code; the constants are private, so callers pass the raw
    /// SDK code rather than naming a constant.
    /// </summary>
    public static string GetErrorCode(int code)
    {
        switch (code)
        {
            case NETWORK_ERROR_CODE:
                return "客户端网络错误";
            case NO_FILL_ERROR_CODE:
                return "没有获取到广告数据";
            case LOAD_TOO_FREQUENTLY_ERROR_CODE:
                return "请求接口过于频繁";
            case IMPRESSION_LIMIT_ERROR_CODE:
                return "展示超出限制";
            case SERVER_ERROR_CODE:
                return "服务器错误";
            case INTERNAL_ERROR_CODE:
                return "服务器网络错误";
            case TIME_OUT_CODE:
                return "获取广告数据等待时间超时";
            case UNKNOWN_ERROR_CODE:
                return "未知错误";
            // Any code outside the eight listed values still yields text: the fallback message
            // with the number appended, so 4000 logs as the fallback text, a space and 4000.
            default:
                return "超出错误列表 " + code;
        }
    }
}
