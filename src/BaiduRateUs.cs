/*
 * Forwards the first-show delay and rating-dialog requests to the AppRater helper.
 */
using Shell;
using UnityEngine;

public class BaiduRateUs
{
    public void InitData(int time)
    {
        AppRater.SetFirstShowTime(time);
    }

    /// <summary>
    /// 拉取评分界面
    /// </summary>
    public void Show()
    {
        AppRater.ShowRatingDialog();
    }
}
