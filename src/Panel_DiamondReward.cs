using BraraNex.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin reward: shows ValueManager.watchAdAddGoldNum; collecting flies coins to the counter,
/// which saves them and counts up.
/// </summary>
public class Panel_DiamondReward : UIPanel
{
    public Text amount;
    public UIButton button;

    private int m_Amount;

    protected override void Awake()
    {
        base.Awake();
        onOpenStart.AddListener(OnOpenStart);
        button.onClick.AddListener(OnButtonClick);
    }

    private void OnOpenStart()
    {
        m_Amount = ValueManager.Instance.watchAdAddGoldNum;
        amount.text = "+" + m_Amount;
    }

    private void OnButtonClick()
    {
        SoundManager.PlaySfx(SoundManager.Instance.soundAddCounts);
        // Ten coins leave the button one after another and land on the coin counter.
        Vector2 from = Utils.UIToCanvasPoint(button.transform);
        Vector2 to = Utils.UIToCanvasPoint(UI_Diamond.Instance.transform);
        for (int i = 0; i < 10; i++)
        {
            UIJumpGold.Show(from, to, i * 0.05f);
        }
        UI_Diamond.Instance.ShowCoin(m_Amount);
        GlobalValue.m_IsClickCompeteCircle = 0;
        ClosePanel();
    }
}
