/*
 * Keeps an SDK exit ad loaded and shows it when Escape is pressed, quitting the application when
 * the ad reports the exit choice. Load errors schedule a reload 10 seconds later, up to 5 times in
 * a row, and dismissing the ad refills that budget and schedules a fresh load. Update runs the
 * reload countdown and polls the key each frame.
 */
using Shell;
using UnityEngine;

public class BaiduExitAd
{
    private int loadTimes;
    private float preloadTime;
    private bool startPreload;
    private ExitAd exitAd;
    public void Show()
    {
        if (exitAd == null)
        {
            return;
        }
        exitAd.Show();
    }

    public void Fill()
    {
        exitAd.Fill();
    }

    public void InitData(int PID)
    {
        exitAd = new ExitAd(PID);
        startPreload = false;
        // Retry budget for load errors; each error spends one, and once it reaches 0 further
        // errors are only logged.
        loadTimes = 5;
        exitAd.ExitAdError = delegate (int errorCode)
        {
            BaiduAds.Trace(string.Format("退出广告 错误 : {0}", BaiduAdError.GetErrorCode(errorCode)));
            if (loadTimes <= 0)
            {
                return;
            }
            loadTimes--;
            Preload();
        };
        exitAd.ExitAdReceived = delegate
        {
            BaiduAds.Trace("退出广告 已经加载");
            // A successful load cancels any pending reload countdown.
            startPreload = false;
        };
        exitAd.ExitAdCanceled = delegate
        {
            BaiduAds.Trace("退出广告 取消");
        };
        exitAd.ExitAdClicked = delegate
        {
            BaiduAds.Trace("退出广告 点击");
        };
        exitAd.ExitAdDismissed = delegate
        {
            BaiduAds.Trace("退出广告 关闭");
            loadTimes = 5;
            Preload();
        };
        exitAd.ExitAdExit = delegate
        {
            BaiduAds.Trace("退出游戏");
            Application.Quit();
        };
        exitAd.ExitAdPresent = delegate
        {
            BaiduAds.Trace("退出广告 展示回调");
        };
        exitAd.Load();
    }

    private void Preload()
    {
        preloadTime = 10f;
        startPreload = true;
    }

    public void Update()
    {
        if (exitAd == null)
        {
            return;
        }
        if (startPreload)
        {
            preloadTime -= Time.deltaTime;
            if (preloadTime <= 0)
            {
                startPreload = false;
                exitAd.Load();
            }
        }
        // Checked every frame regardless of the countdown; Unity reports the Android back key as
        // Escape, so back opens the ad.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitAd.Show();
        }
    }
}
