using UnityEngine;

/// <summary>
/// The player's saved progress (PlayerPrefs) and the flags the panels share during a run.
/// </summary>
public static class GlobalValue
{
    public static bool isEndlessMode;
    // Set to 1 by the wheel and the reward buttons; the reward panel clears the circle flag.
    public static int m_IsClickCompeteCircle;
    public static int m_IsClickCompeteGetBall;

    public static int StoreDiamond
    {
        get { return PlayerPrefs.GetInt("StoreDiamond", 0); }
        set { PlayerPrefs.SetInt("StoreDiamond", value); }
    }

    public static int BestDistance
    {
        get { return PlayerPrefs.GetInt("BestDistance", 0); }
        set { PlayerPrefs.SetInt("BestDistance", value); }
    }

    public static int level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public static int ballPickedID
    {
        get { return PlayerPrefs.GetInt("BallPickedID", 0); }
        set { PlayerPrefs.SetInt("BallPickedID", value); }
    }

    public static bool vibrate
    {
        get { return PlayerPrefs.GetInt("Vibrate", 1) == 1; }
        set { PlayerPrefs.SetInt("Vibrate", value ? 1 : 0); }
    }

    // True once the first game has been recorded.
    public static bool CheckIsFirst()
    {
        return PlayerPrefs.GetInt("IsFirstGame", 0) == 1;
    }

    public static void SetIsFirstGame()
    {
        PlayerPrefs.SetInt("IsFirstGame", 1);
    }

    // The saved remove-ads purchase.
    public static bool CheckNoAds()
    {
        return PlayerPrefs.GetInt("RemoveAds", 0) == 1;
    }

    // Ball 0 is the default ball and always unlocked.
    public static bool isBallUnlocked(int id)
    {
        return id == 0 || PlayerPrefs.GetInt("BallUnlocked" + id, 0) == 1;
    }

    public static void UnlockBall(int id)
    {
        PlayerPrefs.SetInt("BallUnlocked" + id, 1);
    }

    public static int GetWatchAdTimes(int id)
    {
        return PlayerPrefs.GetInt("WatchAdTimes" + id, 0);
    }

    // Counts one more finished video for that ball.
    public static void SetWatchAdTimes(int id)
    {
        PlayerPrefs.SetInt("WatchAdTimes" + id, GetWatchAdTimes(id) + 1);
    }
}
