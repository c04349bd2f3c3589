using BraraNex.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Panel opened and closed through its UIPanelEffect; hidden from Awake until it opens.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public PanelEffectType showEffect = PanelEffectType.zoom;
    public PanelEffectType hideEffect = PanelEffectType.zoom;
    public float openTime = 0.3f;
    public float closeTime = 0.3f;
    public bool useAlphaEffect = true;
    // Slides start from / leave to the screen edge instead of a short offset.
    public bool isMoveOutScreen;

    public UnityEvent onOpenStart = new UnityEvent();
    public UnityEvent onOpenFinish = new UnityEvent();
    public UnityEvent onCloseStart = new UnityEvent();
    public UnityEvent onCloseFinish = new UnityEvent();

    public RectTransform rectTransform { get; private set; }
    public CanvasGroup canvasGroup { get; private set; }

    public float alpha
    {
        get { return canvasGroup.alpha; }
        set { canvasGroup.alpha = value; }
    }

    private UIPanelEffect m_Effect;
    // Where the panel rests while open; it is put back there once closed.
    private Vector2 m_OpenPosition;

    protected virtual void Awake()
    {
        rectTransform = transform as RectTransform;
        m_OpenPosition = rectTransform.anchoredPosition;
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
        m_Effect = GetComponent<UIPanelEffect>();
        if (m_Effect == null)
        {
            m_Effect = gameObject.AddComponent<UIPanelEffect>();
        }
        ApplyEffectSettings();
        UIPanelManager.Register(this);
        m_Effect.InitView(this);
    }

    private void ApplyEffectSettings()
    {
        m_Effect.openTime = openTime;
        m_Effect.closeTime = closeTime;
        m_Effect.useAlphaEffect = useAlphaEffect;
        m_Effect.isMoveOutScreen = isMoveOutScreen;
    }

    /// <summary>
    /// Opens where the panel is; reopening during its close keeps the open position.
    /// </summary>
    public void OpenPanel()
    {
        Open(gameObject.activeSelf ? m_OpenPosition : rectTransform.anchoredPosition, false);
    }

    public void OpenPanel(Vector2 position)
    {
        Open(position, true);
    }

    private void Open(Vector2 position, bool useStuckPosition)
    {
        m_OpenPosition = position;
        gameObject.SetActive(true);
        onOpenStart.Invoke();
        ApplyEffectSettings();
        m_Effect.SlideEffect(true, position, useStuckPosition);
    }

    public void ClosePanel()
    {
        // A hidden panel is already closed.
        if (!gameObject.activeSelf)
        {
            return;
        }
        onCloseStart.Invoke();
        ApplyEffectSettings();
        m_Effect.SlideEffect(false, m_OpenPosition, false);
    }

    // Called by UIPanelEffect when the open effect ends.
    public void TriggerOpenFunction()
    {
        onOpenFinish.Invoke();
    }

    // Called by UIPanelEffect when the close effect ends.
    public void TriggerCloseFunction()
    {
        gameObject.SetActive(false);
        rectTransform.anchoredPosition = m_OpenPosition;
        onCloseFinish.Invoke();
    }
}
