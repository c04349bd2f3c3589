/*
 * Loads the SDK notification ad once at startup with the given placement ID and attaches reward
 * and close callbacks that only log.
 */
using Shell;
using UnityEngine;
using UnityEngine.Events;

public class BaiduNotificationAd
{
    public UnityAction<bool> success;
    public UnityAction<bool> clicked;

    public void InitData(int PID)
    {
        NotificationAd.Load(PID);

        NotificationAd.OnRewarded = delegate
        {
            Debug.Log("notification onRewarded");
        };

        NotificationAd.OnAdClosed = delegate
        {
            Debug.Log("notification onAdClosed");
        };
    }
}
