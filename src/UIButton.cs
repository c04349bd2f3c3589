/*
 * Turns the base selectable into a button with five UnityEvents: down, up, enter, exit and click.
 * The forbidden flag blocks every pointer handler. It also swaps the material on the button's own
 * Image and Text, and on those of its direct children, between a gray and a default material
 * loaded from Resources. The swap happens in Awake, whenever the property is set, and in every
 * edit-mode Update. Each pointer handler calls the base handler first and then reads its
 * isPointerDown and isPointerInside state to decide whether to run the effect hooks and fire
 * events.
 */
using BraraNex.UI;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;

/// <summary>
/// UI按钮
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("插件/UI/按钮", 2)]
public class UIButton : UISelectable, IPointerClickHandler
{
    /// <summary>
    /// 事件显示枚举
    /// </summary>
    [Serializable]
    internal enum EventShowEnum
    {
        /// <summary>
        /// Each value reveals the event field whose ShowIf names it, so 按下 (4) shows only onDown,
        /// while Nil shows none.
        /// </summary>
        Nil = 0,
        点击 = 1 << 1,
        按下 = 1 << 2,
        抬起 = 1 << 3,
        移入 = 1 << 4,
        移出 = 1 << 5
    }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")]
    [EnumToggleButtons][HideLabel]
    internal EventShowEnum m_ShowEvent;

    [InfoBox("按钮以及所有子节点的image和text的颜色去色，并禁止按钮的交互", "m_ShowTip")]
    [BoxGroup("属性")]
    [SerializeField][OnValueChanged("ActiveForbidden")]
    [PropertyTooltip("方法：button.forbidden = false")]
    [LabelText("禁用")]
    protected bool m_Forbidden = true;
    /// <summary>
    /// Setting the property, unlike writing the field, reapplies the materials at once.
    /// </summary>
    public bool forbidden
    {
        get
        {
            return m_Forbidden;
        }
        set
        {
            this.m_Forbidden = value;
            this.ActiveForbidden();
        }
    }

    /// <summary>
    /// Picks the gray material while forbidden and the default one otherwise; Awake repeats the
    /// same choice inline.
    /// </summary>
    private void ActiveForbidden()
    {
        string path = null;
        if (m_Forbidden)
        {
            path = "BraraNexMatUIDefaultGray";
        }
        else
        {
            path = "BraraNexMatUIDefault";
        }

        if (!string.IsNullOrEmpty(path))
        {
            ChangeAllChildMaterial(Resources.Load<Material>(path));
        }
    }

    /// <summary>
    /// In edit mode this reapplies the materials every frame so an inspector toggle is visible
    /// right away; in play mode materials change only in Awake or through forbidden.
    /// </summary>
    protected virtual void Update()
    {
        if (Application.isPlaying)
        {
            return;
        }
        this.ActiveForbidden();
    }

    #region 自定义事件
    /// <summary>
    /// 按钮事件
    /// </summary>
    [Serializable]
    public class ButtonEvent : UnityEvent { }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")][ShowIf("m_ShowEvent", EventShowEnum.按下)][LabelText("onDown")]
    private ButtonEvent m_OnDown = new ButtonEvent();
    /// <summary>
    /// 鼠标按下事件
    /// </summary>
    public ButtonEvent onDown
    {
        get { return m_OnDown; }
        set { this.m_OnDown = value; }
    }

    /// <summary>
    /// 按钮抬起事件
    /// </summary>
    [Serializable]
    public class ButtonTouchUpEvent : UnityEvent<bool> { }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")][ShowIf("m_ShowEvent", EventShowEnum.抬起)][LabelText("onUp")]
    private ButtonTouchUpEvent m_OnUp = new ButtonTouchUpEvent();
    public ButtonTouchUpEvent onUp
    {
        get { return m_OnUp; }
        set { this.m_OnUp = value; }
    }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")][ShowIf("m_ShowEvent", EventShowEnum.移入)][LabelText("onRollOver")]
    private ButtonEvent m_OnRollOver = new ButtonEvent();
    /// <summary>
    /// 鼠标进入事件
    /// </summary>
    public ButtonEvent onRollOver
    {
        get { return m_OnRollOver; }
        set { this.m_OnRollOver = value; }
    }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")][ShowIf("m_ShowEvent", EventShowEnum.移出)][LabelText("onRollOut")]
    private ButtonEvent m_OnRollOut = new ButtonEvent();
    /// <summary>
    /// 鼠标移出事件
    /// </summary>
    public ButtonEvent onRollOut
    {
        get { return m_OnRollOut; }
        set { this.m_OnRollOut = value; }
    }

    [BoxGroup("事件")]
    [SerializeField][ShowIf("m_Interactable")][ShowIf("m_ShowEvent", EventShowEnum.点击)][LabelText("onClick")]
    private ButtonEvent m_OnClick = new ButtonEvent();
    /// <summary>
    /// 点击事件
    /// </summary>
    public ButtonEvent onClick
    {
        get { return m_OnClick; }
        set { this.m_OnClick = value; }
    }
    #endregion

    /// <summary>
    /// In edit mode this returns before base.OnDestroy, so neither the base cleanup nor the
    /// listener removal runs. RemoveAllListeners clears listeners added from code, not ones saved
    /// in the inspector.
    /// </summary>
    protected override void OnDestroy()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        base.OnDestroy();
        if (m_OnClick != null)
        {
            m_OnClick.RemoveAllListeners();
        }
        if (m_OnDown != null)
        {
            m_OnDown.RemoveAllListeners();
        }
        if (m_OnRollOut != null)
        {
            m_OnRollOut.RemoveAllListeners();
        }
        if (m_OnRollOver != null)
        {
            m_OnRollOver.RemoveAllListeners();
        }
        if (m_OnUp != null)
        {
            m_OnUp.RemoveAllListeners();
        }
    }

    public override bool interactable
    {
        get
        {
            // False whenever forbidden, whatever m_Interactable holds.
            return !m_Forbidden && m_Interactable;
        }
        set
        {
            // Writes made while forbidden are dropped, so m_Interactable keeps its earlier value
            // and shows again once forbidden is cleared.
            if (m_Forbidden)
            {
                return;
            }
            base.interactable = value;
        }
    }

    /// <summary>
    /// Only the button itself and its direct children are touched; grandchildren keep their
    /// materials. The child count is read once before the loop.
    /// </summary>
    private void ChangeAllChildMaterial(Material material)
    {
        var count = this.transform.childCount;
        var image = this.transform.GetComponent<Image>();
        var text = this.transform.GetComponent<Text>();
        if (image != null)
        {
            image.material = material;
        }
        if (text != null)
        {
            text.material = material;
        }

        for (int x = 0; x < count;x ++)
        {
            var item = this.transform.GetChild(x);
            image = item.GetComponent<Image>();
            text = item.GetComponent<Text>();
            if (image != null)
            {
                image.material = material;
            }
            if (text != null)
            {
                text.material = material;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (m_Forbidden)
        {
            ChangeAllChildMaterial(Resources.Load<Material>("BraraNexMatUIDefaultGray"));
        }
        else
        {
            ChangeAllChildMaterial(Resources.Load<Material>("BraraNexMatUIDefault"));
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // Since interactable is false whenever m_Forbidden is set, this returns exactly when the
        // button is forbidden, skipping the base handler too.
        if (m_Forbidden && !this.interactable)
        {
            return;
        }
        base.OnPointerDown(eventData);
        if (!this.isPointerDown)
        {
            return;
        }

        OnPointerDownEffect();
        m_OnDown?.Invoke();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // A click fires only for the left button and only if isPointerDown is already false at
        // that moment.
        if (!this.interactable)
        {
            return;
        }
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        if (this.isPointerDown)
        {
            return;
        }

        m_OnClick?.Invoke();
    }

    /// <summary>
    /// 抬起事件
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (m_Forbidden && !this.interactable)
        {
            return;
        }
        base.OnPointerUp(eventData);
        // onUp fires only once the base handler has cleared isPointerDown; its argument tells
        // listeners whether the pointer was still over the button on release.
        if (this.isPointerDown)
        {
            return;
        }

        OnPointerUpEffect();
        m_OnUp?.Invoke(this.isPointerInside);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (m_Forbidden && !this.interactable)
        {
            return;
        }
        base.OnPointerEnter(eventData);
        if (!this.isPointerInside)
        {
            return;
        }

        // Reduces to !isPointerDown || m_RollOutBreak: while pressed, the hover effect runs only
        // with m_RollOutBreak set, yet onRollOver fires either way.
        if (!this.isPointerDown || (this.isPointerDown && m_RollOutBreak))
        {
            OnPointerEnterEffect();
        }

        m_OnRollOver?.Invoke();
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (m_Forbidden && !this.interactable)
        {
            return;
        }
        base.OnPointerExit(eventData);
        if (this.isPointerInside)
        {
            return;
        }

        // Same rule on exit: the effect is held back while pressed unless m_RollOutBreak is set,
        // but onRollOut fires whenever the pointer ends up outside.
        if (!this.isPointerDown || (this.isPointerDown && m_RollOutBreak))
        {
            OnPointerExitEffect();
        }

        m_OnRollOut?.Invoke();
    }
}
