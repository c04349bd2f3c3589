using UnityEngine;

/// <summary>
/// Play state the panels read and change: the result, the distance, and the pause.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public bool win;
    public int ballDistance;
    // Paused by a flag only: the panels' Invoke calls and MEC waits run on scaled time.
    public bool isPause { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void Gamepause()
    {
        isPause = true;
    }

    public void OnRevive()
    {
        isPause = false;
    }

    // A fresh run: no result, no distance, not paused.
    public void ResetPlay()
    {
        win = false;
        ballDistance = 0;
        isPause = false;
    }
}
