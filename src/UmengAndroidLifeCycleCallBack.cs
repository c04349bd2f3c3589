/*
 * Forwards Unity pause, resume and quit events to the Umeng Analytics session calls, and survives
 * scene loads so these events keep arriving.
 */
using UnityEngine;
using Umeng;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    //当程序暂停时，SDK自动记录时长及页面跳转信息
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }
}
