/*
 * Lets a user drag a RectTransform by pressing on a separate hot area. The part follows with short
 * tweens toward a target position, and afterwards slides back inside a bounding rectangle. Awake
 * fills in defaults and hooks pointer-down on a UIDragSelectable on the hot area. That handler
 * seeds the target from the current anchored position, each OnDrag adds the pointer delta and
 * retargets the tween, and OnEndDrag runs the bounds check. Start builds the bounds before the
 * first check.
 */
using System;
using DG.Tweening;
using BraraNex.UI;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 拖拽组件
/// </summary>
[AddComponentMenu("插件/UI/拖拽", 3)]
public class UIDrag : UIComponent, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    #region 属性

    /// <summary>
    /// When false, InitDragRect and CheckIsOutRect both return at once, so the part can be dragged
    /// anywhere.
    /// </summary>
    [LabelText("固定")]
    [BoxGroup("属性")]
    [InfoBox("是否固定在指定范围内，如果没有指定范围，则默认是屏幕范围", "m_ShowTip")]
    [PropertyTooltip("方法：drag.isInRect = true")]
    public bool isInRect = true;

    /// <summary>
    /// Bounding area; if left null, InitDragRect falls back to UICanvas.Instance.uiLayer, then to
    /// the whole screen.
    /// </summary>
    [SerializeField]
    [LabelText("固定范围")]
    [BoxGroup("属性")]
    [ShowIf("isInRect", true)]
    [HideInPlayMode]
    private RectTransform m_DragRect;

    /// <summary>
    /// Area that receives the press; Awake falls back to this object's RectTransform and attaches
    /// the UIDragSelectable here.
    /// </summary>
    [SerializeField]
    [LabelText("拖拽部分")]
    [BoxGroup("属性")]
    [InfoBox("在此区域内可以激活拖拽", "m_ShowTip")]
    [HideInPlayMode]
    private RectTransform m_ActiveDragPart;

    /// <summary>
    /// Transform that actually moves; it also falls back to this object's RectTransform.
    /// </summary>
    [SerializeField]
    [LabelText("拖拽的主体")]
    [BoxGroup("属性")]
    [InfoBox("被拖拽的主体部分", "m_ShowTip")]
    [HideInPlayMode]
    private RectTransform m_DragPart;


    [SerializeField]
    [LabelText("提示")]
    [BoxGroup("属性")]
    internal bool m_ShowTip; //显示提示信息

    #endregion

    public RectTransform activeDragPart
    {
        get => m_ActiveDragPart;
        set { m_ActiveDragPart = value; }
    }

    private RectTransform m_RectTransform;

    private Vector2 m_TargetLastPos; //main最终静止时应该到达的位置

    /// <summary>
    /// Pointer position at the previous press or drag event, used to get each move's delta.
    /// </summary>
    private Vector2 m_DragMouseLastPosition;

    /// <summary>
    /// Bounds stored with x and y as the centre, not the corner, which is how CheckIsOutRect reads
    /// them.
    /// </summary>
    private Rect m_DragUIRect; //限制的范围

    private Rect m_CurrentUIRect; //当前物体的范围

    private UIDragSelectable m_Selectable;

    #region Event

    [BoxGroup("事件")]
    [ShowIf("m_ShowEvent", EventShowEnum.开始)]
    [LabelText("onDragBegin")]
    [SerializeField]
    private DragEvent m_OnDragBegin = new DragEvent();

    public DragEvent onDragBegin
    {
        get => m_OnDragBegin;
        set { m_OnDragBegin = value; }
    }

    [BoxGroup("事件")]
    [ShowIf("m_ShowEvent", EventShowEnum.进行中)]
    [LabelText("onDragMove")]
    [SerializeField]
    private DragEvent m_OnDragMove = new DragEvent();

    public DragEvent onDragMove
    {
        get => m_OnDragMove;
        set { m_OnDragMove = value; }
    }

    [BoxGroup("事件")]
    [ShowIf("m_ShowEvent", EventShowEnum.结束)]
    [LabelText("onDragFinish")]
    [SerializeField]
    private DragEvent m_OnDragFinish = new DragEvent();

    public DragEvent onDragFinish
    {
        get => m_OnDragFinish;
        set { m_OnDragFinish = value; }
    }

    [Serializable]
    public class DragEvent : UnityEvent
    {
    }

    [BoxGroup("事件")]
    [SerializeField]
    [EnumToggleButtons]
    [HideLabel]
    internal EventShowEnum m_ShowEvent = EventShowEnum.Nil;

    /// <summary>
    /// Values are separate bits; the toggle in the inspector picks which drag event field is shown.
    /// </summary>
    [Serializable]
    internal enum EventShowEnum
    {
        Nil = 0,
        开始 = 1 << 1,
        进行中 = 1 << 2,
        结束 = 1 << 3,
    }

    #endregion

    /// <summary>
    /// Must run before the public InitDragRect overload, which falls back to the m_RectTransform
    /// set here.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        m_RectTransform = transform as RectTransform;
        if (m_ActiveDragPart == null)
        {
            m_ActiveDragPart = m_RectTransform;
        }

        if (m_DragPart == null)
        {
            m_DragPart = m_RectTransform;
        }

        // Reuses an existing UIDragSelectable or adds one, so presses on the hot area reach
        // OnPointerDown.
        m_Selectable = (m_ActiveDragPart.gameObject).GetComponent<UIDragSelectable>();
        if (m_Selectable == null)
        {
            m_Selectable = (m_ActiveDragPart.gameObject).AddComponent<UIDragSelectable>();
        }

        m_Selectable.activeType = UISelectable.ActiveType.nil;
        m_Selectable.onPointerDown.AddListener(OnPointerDown);
    }

    protected override void Start()
    {
        base.Start();
        InitDragRect();
        CheckIsOutRect(); //检查是否超出了固定区域
    }

    #region InitDragRect初始化

    /// <summary>
    /// Replaces every setting at once: any null part falls back to this object's RectTransform, and
    /// a null dragRect is resolved again by the parameterless overload.
    /// </summary>
    public void InitDragRect(bool isInRect, RectTransform dragRect = null, RectTransform activeDragPart = null,
        RectTransform dragPart = null)
    {
        this.isInRect = isInRect;
        m_DragRect = dragRect;
        m_ActiveDragPart = activeDragPart;
        m_DragPart = dragPart;
        if (m_ActiveDragPart == null)
        {
            m_ActiveDragPart = m_RectTransform;
        }

        if (m_DragPart == null)
        {
            m_DragPart = m_RectTransform;
        }

        InitDragRect();
    }

    public void InitDragRect()
    {
        // With the check off, m_DragUIRect keeps whatever it held before.
        if (!isInRect) return;
        if (m_DragRect == null && UICanvas.Instance != null && UICanvas.Instance.uiLayer != null)
        {
            m_DragRect = UICanvas.Instance.uiLayer;
        }

        // Screen fallback: a 1920×1080 screen gives centre (960, 540) and size 1920×1080, so the
        // bounds run 0–1920 and 0–1080.
        if (m_DragRect == null)
        {
            //初始化限制区域
            m_DragUIRect = new Rect(Screen.width * 0.5f, Screen.height * 0.5f, Screen.width, Screen.height);
            return;
        }

        // The point from WorldToScreenPoint becomes the centre, paired with the layer's own rect
        // size.
        Vector2 screenPoint = m_DragRect.WorldToScreenPoint();
        m_DragUIRect = new Rect(screenPoint.x, screenPoint.y,
            m_DragRect.rect.width, m_DragRect.rect.height);
        return;
    }

    #endregion

    /// <summary>
    /// Stops any follow or bounce tween so a disabled part isn't left moving.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();

        if (m_DragPart != null)
        {
            m_DragPart.DOKill();
        }

        this.RemoveDragTweener();
    }

    /// <summary>
    /// Kills the running tween and starts a 0.1 s linear one to m_TargetLastPos, registered with
    /// AddDragTweener and removed on completion.
    /// </summary>
    private void MoveToTarget()
    {
        if (m_DragPart == null) return;
        m_DragPart.DOKill();
        this.AddDragTweener(m_DragPart.DOAnchorPos(m_TargetLastPos, 0.1f, Utils.UIEase.Linear, 0f,
            () => this.RemoveDragTweener()));
    }

    /// <summary>
    /// eventData is unused; the pointer is read from the canvas scaler instead.
    /// </summary>
    private void OnPointerDown(PointerEventData eventData)
    {
        if (!m_Selectable.IsActive()) return;
        if (m_DragPart == null) return;
        Vector2 mousePos = UICanvas.Instance.canvasScaler.TouchToUGUI();
        // Seeding the target from the current position makes later deltas add to where the part
        // sits; MoveToTarget's DOKill also cancels a bounce-back still running.
        m_TargetLastPos = m_DragPart.anchoredPosition;
        MoveToTarget();
        m_DragMouseLastPosition = mousePos;
        m_OnDragBegin.Invoke();
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (!m_Selectable.IsActive()) return;
        if (m_DragPart == null) return;
        Vector2 mousePos = UICanvas.Instance.canvasScaler.TouchToUGUI();
        // Example: last pointer (100, 100), now (110, 95) gives a delta of (10, −5) added to the
        // target.
        Vector2 moveDt = mousePos - m_DragMouseLastPosition;
        m_TargetLastPos += moveDt;
        // Retargets the running tween to the new target, with MoveToTarget passed as the
        // alternative.
        this.ChangeDragTweenerEndValue(m_TargetLastPos, MoveToTarget);
        m_DragMouseLastPosition = mousePos;
        m_OnDragMove?.Invoke();
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        // Clears the selectable's drag flag; the callback below runs the bounds check, then raises
        // onDragFinish.
        m_Selectable.isActiveDrag = false;
        this.CheckDragTweenerIsComplete(() =>
        {
            CheckIsOutRect(); //检查是否超出了固定区域
            m_OnDragFinish?.Invoke();
        }, null);
    }

    /// <summary>
    /// Clears listeners and tweens so nothing calls back into a destroyed component.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (m_OnDragBegin != null) m_OnDragBegin.RemoveAllListeners();
        if (m_OnDragFinish != null) m_OnDragFinish.RemoveAllListeners();
        if (m_OnDragMove != null) m_OnDragMove.RemoveAllListeners();
        if (m_Selectable != null) m_Selectable.onPointerDown.RemoveListener(OnPointerDown);
        if (m_DragPart != null) m_DragPart.DOKill();
        this.RemoveDragTweener();
    }

    /// <summary>
    /// Measures the drag part as a centre-based rect and, if it sticks out, tweens it back in by
    /// the overflow over 0.5 s with OutCubic.
    /// </summary>
    public void CheckIsOutRect()
    {
        if (!isInRect) return;
        if (m_DragPart == null) return;
        m_DragPart.DOKill();

        Vector2 screenPoint = m_DragPart.WorldToScreenPoint();
        m_CurrentUIRect = new Rect(screenPoint.x, screenPoint.y,
            m_DragPart.rect.width, m_DragPart.rect.height);
        Vector2 Offset = Vector2.zero;
        float currentLeft = m_CurrentUIRect.x - m_CurrentUIRect.width * 0.5f;
        float currentRight = m_CurrentUIRect.x + m_CurrentUIRect.width * 0.5f;
        float currentTop = m_CurrentUIRect.y + m_CurrentUIRect.height * 0.5f;
        float currentBottom = m_CurrentUIRect.y - m_CurrentUIRect.height * 0.5f;

        float left = m_DragUIRect.x - m_DragUIRect.width * 0.5f;
        float right = m_DragUIRect.x + m_DragUIRect.width * 0.5f;
        float top = m_DragUIRect.y + m_DragUIRect.height * 0.5f;
        float bottom = m_DragUIRect.y - m_DragUIRect.height * 0.5f;
        // Left is tested before right, so a part wider than the bounds is only aligned on its left
        // edge; top likewise wins over bottom.
        if (currentLeft < left)
        {
            // Example: centre x 50 and width 200 give currentLeft −50; with left at 0, Offset.x
            // becomes 50.
            Offset.x = left - currentLeft;
        }
        else if (currentRight > right)
        {
            Offset.x = right - currentRight;
        }

        if (currentTop > top)
        {
            Offset.y = top - currentTop;
        }
        else if (currentBottom < bottom)
        {
            Offset.y = bottom - currentBottom;
        }

        if (Offset.x != 0 || Offset.y != 0)
        {
            // The overflow becomes an absolute target by adding the current anchored position,
            // e.g. anchored x 30 plus 50 gives 80.
            Offset.x += m_DragPart.anchoredPosition.x;
            Offset.y += m_DragPart.anchoredPosition.y;
            this.AddDragTweener(m_DragPart.DOAnchorPos(Offset, 0.5f, Utils.UIEase.OutCubic, 0f,
                () => this.RemoveDragTweener()));
        }
    }
}
