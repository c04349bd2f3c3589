/*
 * Tracks whether a left-button pointer is down and inside, and plays one press effect chosen by
 * activeType. The pointer handlers only update those flags; the protected Effect hooks drive
 * PlayEffect, which remembers the effect it shows so the matching release undoes it, and ignores a
 * repeated press or release.
 */
using BraraNex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pointer states and the press effect shared by UIButton and UIDragSelectable.
/// </summary>
public class UISelectable : UIComponent, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Press effect: scale shrinks the object, image swaps to pressedSprite, color tints to
    /// pressedColor; each is undone on release.
    /// </summary>
    public enum ActiveType
    {
        nil,
        scale,
        image,
        color
    }

    public ActiveType activeType = ActiveType.scale;
    public float pressedScale = 0.9f;
    public Sprite pressedSprite;
    public Color pressedColor = new Color(0.7f, 0.7f, 0.7f, 1f);

    [SerializeField]
    protected bool m_Interactable = true;
    // Leaving the object while pressed cancels the press.
    public bool m_RollOutBreak;

    public virtual bool interactable
    {
        get { return m_Interactable; }
        set { m_Interactable = value; }
    }

    public bool isPointerDown { get; private set; }
    public bool isPointerInside { get; private set; }

    private const float EffectTime = 0.1f;
    // Effect on show while pressed (nil when none); release undoes this one.
    private ActiveType m_ShownEffect = ActiveType.nil;
    // Normal look, kept from the press until the release has restored it.
    private Vector3? m_NormalScale;
    private Color? m_NormalColor;
    private Sprite m_NormalSprite;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // A press needs interactable and the left button, and counts as inside since it began over
        // the object.
        if (!interactable || eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        isPointerDown = true;
        isPointerInside = true;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        // Release ignores interactable, so disabling mid-press still ends the press.
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        isPointerDown = false;
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        isPointerInside = true;
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isPointerInside = false;
        // Without m_RollOutBreak the press survives leaving, so coming back still counts as the
        // same press.
        if (m_RollOutBreak)
        {
            isPointerDown = false;
        }
    }

    protected virtual void OnPointerDownEffect()
    {
        PlayEffect(true);
    }

    protected virtual void OnPointerUpEffect()
    {
        PlayEffect(false);
    }

    // Coming back while still pressed shows the press again.
    protected virtual void OnPointerEnterEffect()
    {
        if (isPointerDown)
        {
            PlayEffect(true);
        }
    }

    protected virtual void OnPointerExitEffect()
    {
        PlayEffect(false);
    }

    private void PlayEffect(bool press)
    {
        // Release undoes the effect shown, not activeType, so changing activeType while pressed
        // still restores the right look.
        var type = press ? activeType : m_ShownEffect;
        // Returns when there is no effect, or on a press while one shows, or on a release while
        // none shows.
        if (type == ActiveType.nil || press == (m_ShownEffect != ActiveType.nil))
        {
            return;
        }
        m_ShownEffect = press ? type : ActiveType.nil;

        switch (type)
        {
            case ActiveType.scale:
                // The normal scale is kept until the restore tween's callback clears it, so
                // pressing again mid-tween scales from the true size; with scale 1 and
                // pressedScale 0.9 it goes to 0.9 and back to 1.
                if (m_NormalScale == null) m_NormalScale = transform.localScale;
                // Killing the running tween first keeps a release and a new press from animating
                // at once.
                Utils.DOKill(transform);
                Utils.DOScale(transform, press ? m_NormalScale.Value * pressedScale : m_NormalScale.Value, EffectTime,
                    Utils.UIEase.OutQuad, 0, press ? null : () => m_NormalScale = null);
                break;
            case ActiveType.image:
                var image = GetComponent<Image>();
                if (press) m_NormalSprite = image.sprite;
                image.sprite = press ? pressedSprite : m_NormalSprite;
                break;
            case ActiveType.color:
                var tinted = GetComponent<Image>();
                // As with scale, the normal color is kept until the restore tween's callback
                // clears it.
                if (m_NormalColor == null) m_NormalColor = tinted.color;
                Utils.DOKill(tinted);
                Utils.DOColor(tinted, press ? pressedColor : m_NormalColor.Value, EffectTime, 0,
                    press ? null : () => m_NormalColor = null);
                break;
        }
    }
}
