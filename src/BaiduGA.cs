using Shell;
using UnityEngine;

/// <summary>
/// Pass-through to UnityGameAnalytics for level and score events. BaiduAds.Awake calls InitData
/// once when it builds this wrapper.
/// </summary>
public class BaiduGA : MonoBehaviour
{
    public void InitData()
    {
        UnityGameAnalytics.Init();
    }

    /// <summary>
    /// 游戏通过的最高关卡
    /// </summary>
    /// <param name="level"></param>
    public void HighestLevel(int level)
    {
        UnityGameAnalytics.HighestLevel(level);
    }

    /// <summary>
    /// 最高得分
    /// </summary>
    /// <param name="score"></param>
    public void HighestScore(int score)
    {
        UnityGameAnalytics.HighestScore(score);
    }

    /// <summary>
    /// 开始关卡
    /// </summary>
    /// <param name="level"></param>
    public void LevelStart(int level)
    {
        UnityGameAnalytics.LevelStart(level);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    /// <param name="level"></param>
    /// <param name="score"></param>
    public void LevelFail(int level, int score)
    {
        UnityGameAnalytics.LevelFail(level, score);
    }

    /// <summary>
    /// 关卡成功
    /// </summary>
    /// <param name="level"></param>
    /// <param name="score"></param>
    public void LevelComplete(int level, int score)
    {
        UnityGameAnalytics.LevelComplete(level, score);
    }
}
