/*
 * Plays DOTween open and close animations on a UIPanel. SlideEffect stops running tweens, picks
 * the panel's show or hide effect type and dispatches to the fade, zoom or slide routine. Each
 * routine sets the start state and starts a tween whose completion calls OpenComplete or
 * CloseComplete, which relay to the panel's trigger methods. InitView must be called first, since
 * every method dereferences m_Panel; it also hides the panel. Timing and style come from
 * write-only properties set by the owner.
 */
using DG.Tweening;
using UnityEngine;

namespace BraraNex.UI
{
    public class UIPanelEffect : MonoBehaviour
    {
        UIPanel m_Panel;
        /// <summary>
        /// Distance a slide travels when it does not go off screen: 200 units on x for left and
        /// right, and on y for up and down.
        /// </summary>
        readonly Vector2 m_EffectOffsetValue = new Vector2(200f, 200f);

        public bool useAlphaEffect { private get; set; }
        public float openTime { private get; set; }
        public float closeTime { private get; set; }
        public bool isMoveOutScreen { private get; set; }

        public void InitView(UIPanel panel)
        {
            m_Panel = panel;
            m_Panel.gameObject.SetActive(false);
        }

        private void OnDisable()
        {
            // Stops any tweens still running on the panel's transform and canvas group when this
            // component is disabled.
            KillAllTweener();
        }

        private void KillAllTweener()
        {
            Utils.DOKill(m_Panel.rectTransform);
            Utils.DOKill(m_Panel.canvasGroup);
        }

        /// <summary>
        /// On close with a stuck position, the move runs over 20% of closeTime after a 70% delay.
        /// For example, with closeTime 0.5 it moves from 0.35s to 0.45s, finishing before the 0.5s
        /// fade ends.
        /// </summary>
        void EffectFade(bool isIn, Vector2 position, bool isUseStuckPosition)
        {
            var to = isIn ? 1 : 0;
            var time = isIn ? openTime : closeTime;

            if (isIn)
            {
                if (isUseStuckPosition)
                {
                    m_Panel.rectTransform.anchoredPosition = new Vector2(position.x, position.y);
                }
            }
            else
            {
                if (isUseStuckPosition)
                {
                    Utils.DOAnchorPos(m_Panel.rectTransform, position, closeTime * 0.2f, Utils.UIEase.Linear, closeTime * 0.7f);
                }
            }

            // Sets the start alpha explicitly, so the fade always covers the full 0 to 1 (or 1 to
            // 0) range whatever the current alpha is.
            m_Panel.alpha = isIn ? 0 : 1;
            Utils.DOFade(m_Panel.canvasGroup, to, time, 0, () =>
            {
                if (isIn)
                {
                    OpenComplete();
                }
                else
                {
                    CloseComplete();
                }
            });
        }

        /// <summary>
        /// With the alpha effect, opening scales up from 0.65 instead of 0, and closing shrinks
        /// only to 0.65 while the fade hides the panel.
        /// </summary>
        void EffectZoom(bool isIn, Vector2 position, bool isUseStuckPosition)
        {
            float to = isIn ? 1 : 0;
            var time = isIn ? openTime : closeTime;
            var ease = isIn ? Utils.UIEase.OutBack : Utils.UIEase.InBack;

            if (isIn)
            {
                if (useAlphaEffect)
                {
                    m_Panel.rectTransform.localScale = new Vector3(0.65f, 0.65f, 1);
                }
                else
                {
                    m_Panel.rectTransform.localScale = Vector3.zero;
                }

                if (isUseStuckPosition)
                {
                    m_Panel.rectTransform.anchoredPosition = new Vector2(position.x, position.y);
                }
            }
            else
            {
                if (isUseStuckPosition)
                {
                    Utils.DOAnchorPos(m_Panel.rectTransform, position, closeTime * 0.2f, Utils.UIEase.Linear, closeTime * 0.7f);
                }

                if (useAlphaEffect)
                {
                    to = 0.65f;
                }
            }

            // Only the scale tween reports completion; the optional fade below runs without a
            // callback.
            Utils.DOScale(m_Panel.rectTransform, to, time, ease, 0, () =>
                {
                    if (isIn)
                    {
                        OpenComplete();
                    }
                    else
                    {
                        CloseComplete();
                    }
                });

            if (useAlphaEffect)
            {
                m_Panel.alpha = isIn ? 0 : 1;
                to = isIn ? 1 : 0;
                // The fade lasts 40% of the duration and, on close, starts halfway through. With
                // closeTime 1, it runs from 0.5s to 0.9s, ending before the scale tween finishes
                // at 1.0s.
                time = (isIn ? openTime : closeTime) * 0.4f;
                var delay = isIn ? 0 : closeTime * 0.5f;
                Utils.DOFade(m_Panel.canvasGroup, to, time, delay);
            }
        }

        void EffectSlide(bool isIn, PanelEffectType slideType, Vector2 position, bool isUseStuckPosition)
        {
            var to = isIn ? 1 : 0;
            var time = isIn ? openTime : closeTime;
            var ease = isIn ? Utils.UIEase.OutBack : Utils.UIEase.InBack;
            // The tween target: on open it is always position, on close it may be moved off
            // by the offset or screen size.
            var target = Vector2.zero + position;

            // Inside the screen the fade is always used; when sliding off screen it follows
            // useAlphaEffect.
            var isUseAlphaEffect = isMoveOutScreen ? useAlphaEffect : true;     //出屏是否允许淡入淡出效果

            // Sign of the offset: -1 for slide_left and slide_down, +1 for slide_right and
            // slide_up.
            var direction = 1;

            switch (slideType)
            {
                case PanelEffectType.slide_left:
                case PanelEffectType.slide_right:
                    {
                        direction = slideType == PanelEffectType.slide_left ? -1 : 1;
                        if (isIn)
                        {
                            if (isMoveOutScreen)
                            {
                                // The off-screen start uses an absolute x of plus or minus
                                // Screen.width and ignores position.x. For example, slide_left
                                // with a 1920-pixel-wide screen starts at x = -1920 and tweens to
                                // position.x.
                                m_Panel.rectTransform.anchoredPosition = new Vector2(direction * Screen.width, target.y);
                            }
                            else
                            {
                                // For example, slide_right with position (0, 0) starts at (200, 0)
                                // and slides to (0, 0).
                                m_Panel.rectTransform.anchoredPosition = new Vector2(target.x + direction * m_EffectOffsetValue.x, target.y);
                            }
                        }
                        else
                        {
                            // With a stuck position, the close target stays at position, so the
                            // panel moves there instead of sliding away.
                            if (!isUseStuckPosition)
                            {
                                if (isMoveOutScreen)
                                {
                                    target.x = direction * Screen.width;
                                }
                                else
                                {
                                    target.x += direction * m_EffectOffsetValue.x;
                                }
                            }
                        }

                        break;
                    }
                case PanelEffectType.slide_up:
                case PanelEffectType.slide_down:
                    {
                        direction = slideType == PanelEffectType.slide_down ? -1 : 1;
                        if (isIn)
                        {
                            if (isMoveOutScreen)
                            {
                                m_Panel.rectTransform.anchoredPosition = new Vector2(target.x, target.y + direction * Screen.height);
                            }
                            else
                            {
                                m_Panel.rectTransform.anchoredPosition = new Vector2(target.x, target.y + direction * m_EffectOffsetValue.y);
                            }
                        }
                        else
                        {
                            if (!isUseStuckPosition)
                            {
                                if (isMoveOutScreen)
                                {
                                    target.y = direction * Screen.height;
                                }
                                else
                                {
                                    target.y += direction * m_EffectOffsetValue.y;
                                }
                            }
                        }

                        break;
                    }
            }


            // The slide tween alone decides when OpenComplete or CloseComplete runs.
            Utils.DOAnchorPos(m_Panel.rectTransform, target, time, ease, 0, () =>
                {
                    if (isIn)
                    {
                        OpenComplete();
                    }
                    else
                    {
                        CloseComplete();
                    }
                });

            if (isUseAlphaEffect)
            {
                m_Panel.alpha = isIn ? 0 : 1;
                to = isIn ? 1 : 0;
                time = (isIn ? openTime : closeTime) * 0.4f;
                var delay = isIn ? 0 : closeTime * 0.5f;
                Utils.DOFade(m_Panel.canvasGroup, to, time, delay);
            }
        }

        /// <summary>
        /// Public entry point for both directions. Killing tweens first stops an earlier open or
        /// close from still running alongside the new one.
        /// </summary>
        public void SlideEffect(bool isIn, Vector2 position, bool useStuckPosition)
        {
            KillAllTweener();

            var effectType = isIn ? m_Panel.showEffect : m_Panel.hideEffect;
            switch (effectType)
            {
                case PanelEffectType.zoom:
                    {
                        EffectZoom(isIn, position, useStuckPosition);
                        break;
                    }
                case PanelEffectType.fade:
                    {
                        EffectFade(isIn, position, useStuckPosition);
                        break;
                    }
                case PanelEffectType.slide_left:
                case PanelEffectType.slide_right:
                case PanelEffectType.slide_up:
                case PanelEffectType.slide_down:
                    {
                        EffectSlide(isIn, effectType, position, useStuckPosition);
                        break;
                    }
                case PanelEffectType.slide_random:
                    {
                        PanelEffectType[] slideEffects = { PanelEffectType.slide_left, PanelEffectType.slide_right, PanelEffectType.slide_up, PanelEffectType.slide_down };
                        // The integer Random.Range excludes its upper bound, so each of the four
                        // directions can be picked. The choice is made separately for each call,
                        // so open and close may use different directions.
                        EffectSlide(isIn, slideEffects[UnityEngine.Random.Range(0, slideEffects.Length)], position, useStuckPosition);
                        break;
                    }
            }
        }

        void OpenComplete()
        {
            m_Panel.TriggerOpenFunction();
        }

        void CloseComplete()
        {
            m_Panel.TriggerCloseFunction();
            // Restores alpha and scale after closing, since zoom and fade leave the panel at 0 or
            // 0.65.
            m_Panel.alpha = 1;
            m_Panel.rectTransform.localScale = Vector3.one;
        }
    }
}
