using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level result: passed or failed (GameManager.win), with one button back to the menu.
/// </summary>
public class Panel_Complete : UIPanel
{
    public Text result;
    public UIButton menuBtn;

    protected override void Awake()
    {
        base.Awake();
        onOpenStart.AddListener(OnOpenStart);
        menuBtn.onClick.AddListener(OnMenuClick);
    }

    private void OnOpenStart()
    {
        result.text = GameManager.Instance.win ? "LEVEL PASSED" : "LEVEL FAILED";
    }

    private void OnMenuClick()
    {
        SoundManager.Click();
        // ReMenu closes this panel with the others.
        MenuManager.Instance.ReMenu();
    }
}
