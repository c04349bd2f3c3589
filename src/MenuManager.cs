using UnityEngine;

/// <summary>
/// Moves between the menu, the level and the result panels.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;
    // The panels that going back to the menu closes.
    public UIPanel[] panels;

    void Awake()
    {
        Instance = this;
    }

    public void NewBall()
    {
        // Reading remainSkins refreshes the cache that the panel's CheckSkin picks from.
        _ = Panel_NewBall.remainSkins;
        UIPanelManager.Show<Panel_NewBall>("Panel_NewBall");
    }

    public void ISuccess()
    {
        ShowResult(true);
    }

    public void ShowGameOverUI()
    {
        ShowResult(false);
    }

    // Panel_Complete shows GameManager.win when it opens.
    private void ShowResult(bool passed)
    {
        GameManager.Instance.win = passed;
        UIPanelManager.Show<Panel_Complete>("Panel_Complete");
    }

    public void ReMenu()
    {
        // A panel that is already closed ignores ClosePanel.
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].ClosePanel();
        }
        ResetPlay();
    }

    public void Restart()
    {
        ResetPlay();
    }

    public void IOnRespawn()
    {
        GameManager.Instance.OnRevive();
    }

    private void ResetPlay()
    {
        GameManager.Instance.ResetPlay();
    }
}
