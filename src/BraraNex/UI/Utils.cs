/*
 * Static UI helpers built on DOTween and uGUI. A shared map holds one running Tweener per UIDrag.
 * AddDragTweener registers or replaces an entry, ChangeDragTweenerEndValue retargets and restarts
 * it, and CheckDragTweenerIsComplete or RemoveDragTweener kill it and drop the entry. Coordinate
 * helpers convert between world, screen and canvas space using UICanvas.Instance or a CanvasScaler
 * together with the Screen size. Each tween-building wrapper calls SetUpdate(true), so its tweens
 * ignore Time.timeScale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BraraNex.UI
{
    /// <summary>
    ///   Will contain useful methods and coordinate conversions.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Values are cast straight to DG.Tweening.Ease by number, so the members must stay in the
        /// same order as that enum. Inserting or reordering a member shifts every ease after it.
        /// </summary>
        public enum UIEase
        {
            Unset,
            Linear,
            InSine,
            OutSine,
            InOutSine,
            InQuad,
            OutQuad,
            InOutQuad,
            InCubic,
            OutCubic,
            InOutCubic,
            InQuart,
            OutQuart,
            InOutQuart,
            InQuint,
            OutQuint,
            InOutQuint,
            InExpo,
            OutExpo,
            InOutExpo,
            InCirc,
            OutCirc,
            InOutCirc,
            InElastic,
            OutElastic,
            InOutElastic,
            InBack,
            OutBack,
            InOutBack,
            InBounce,
            OutBounce,
            InOutBounce,
            Flash,
            InFlash,
            OutFlash,
            InOutFlash,
            INTERNAL_Zero,
            INTERNAL_Custom
        }

        /// <summary>
        /// Static and shared by all callers, keyed by component, holding at most one tweener for
        /// each.
        /// </summary>
        private static Dictionary<UIDrag, Tweener> m_UIDragTweeners = new Dictionary<UIDrag, Tweener>();

        /// <summary>
        /// Kills the stored tweener before dropping its entry. It does nothing for a component that
        /// is not in the map.
        /// </summary>
        internal static void RemoveDragTweener(UIDrag dragComponent)
        {
            if (m_UIDragTweeners.ContainsKey(dragComponent))
            {
                m_UIDragTweeners[dragComponent].Kill();
                m_UIDragTweeners.Remove(dragComponent);
            }
        }

        /// <summary>
        /// Overwrites an existing entry without killing the tweener it held, so that earlier tween
        /// keeps running untracked.
        /// </summary>
        internal static void AddDragTweener(UIDrag dragComponent, Tweener tweener)
        {
            if (!m_UIDragTweeners.ContainsKey(dragComponent))
            {
                m_UIDragTweeners.Add(dragComponent, tweener);
            }
            else
            {
                m_UIDragTweeners[dragComponent] = tweener;
            }
        }

        /// <summary>
        /// Retargets the stored tweener instead of building a new one. ChangeEndValue with
        /// snapStartValue true takes the current value as the new start, and Restart(false) replays
        /// the tween without its delay. When there is no entry, or the entry is null,
        /// noTweenerAction runs so the caller can start a new tween.
        /// </summary>
        internal static void ChangeDragTweenerEndValue(UIDrag dragComponent, Vector2 newEndValue, TweenCallback noTweenerAction)
        {
            if (m_UIDragTweeners.ContainsKey(dragComponent))
            {
                Tweener tweener = m_UIDragTweeners[dragComponent];

                if (tweener != null)
                {
                    tweener.ChangeEndValue(newEndValue, true).Restart(false);
                }
                else
                {
                    noTweenerAction?.Invoke();
                }
            }
            else
            {
                noTweenerAction?.Invoke();
            }
        }

        /// <summary>
        /// Runs completeAction once the drag tween is done and clears its entry. A missing or null
        /// tweener counts as done. An already complete tweener is killed and removed at once.
        /// Otherwise the cleanup waits for the tween's OnComplete, which replaces any completion
        /// callback set on it earlier.
        /// </summary>
        internal static void CheckDragTweenerIsComplete(UIDrag dragComponent, TweenCallback completeAction,
                                                        TweenCallback notCompleteAction = null)
        {
            Tweener dragTweener = null;

            if (m_UIDragTweeners.ContainsKey(dragComponent))
            {
                dragTweener = m_UIDragTweeners[dragComponent];
            }
            if (dragTweener != null)
            {
                if (dragTweener.IsComplete())
                {
                    m_UIDragTweeners[dragComponent].Kill();
                    m_UIDragTweeners.Remove(dragComponent);
                    completeAction?.Invoke();
                }
                else
                {
                    dragTweener.OnComplete(() =>
                                           {
                                               // The entry is looked up again by key when the tween
                                               // finishes, so this reads whatever is stored for
                                               // that component at that time.
                                               m_UIDragTweeners[dragComponent].Kill();
                                               m_UIDragTweeners.Remove(dragComponent);
                                               completeAction?.Invoke();
                                           });
                }
            }
            else
            {
                completeAction?.Invoke();
            }
        }

        /// <summary>
        ///   UI Transform To Canvas Local Point
        /// </summary>
        public static Vector2 UIToCanvasPoint(Transform ui)
        {
            Vector2 canvasPoint;
            // Projects the transform's world position to screen pixels through the UI camera, then
            // into the local space of the canvas rect.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(UICanvas.Instance.transform as RectTransform,
                                                                        UICanvas.Instance.uiCamera.WorldToScreenPoint(ui.position),
                                                                        UICanvas.Instance.uiCamera,
                                                                        out canvasPoint))
            {
                return canvasPoint;
            }
            // When the conversion fails, the transform's own localPosition is returned instead.
            // That position is relative to its parent, not to the canvas.
            return ui.localPosition;
        }

        /// <summary>
        ///   Get touch position.
        /// </summary>
        public static Vector3 getTouchPosition
        {
            get
            {
                Vector3 touchPos = Vector3.zero;
                // Mobile reads the first touch, and other platforms read the mouse. Either way the
                // value is in screen pixels with the origin at the bottom-left.
                if (Application.isMobilePlatform)
                {
                    touchPos = Input.GetTouch(0).position;
                }
                else
                {
                    touchPos = Input.mousePosition;
                }
                return touchPos;
            }
        }

        /// <summary>
        ///   Convert Screen Touch to UGUI Touch
        /// </summary>
        public static Vector2 TouchToUGUI(CanvasScaler canvasScaler)
        {
            Vector2 result = Vector2.zero;

            Vector3 touchPos = getTouchPosition;

            //得到本次适配时,等效的UGUI画布尺寸
            Vector2 uguiSize = GetUGUISize(canvasScaler);

            //得到屏幕触摸坐标, 得到本次适配时的UGUI坐标
            float x = touchPos.x / Screen.width;
            // Dividing by the screen size and then multiplying by the UGUI size maps pixels to
            // canvas units. Example: a touch at (540, 960) on a 1080×1920 screen gives (0.5, 0.5),
            // and with a 720×1280 UGUI size the result is (360, 640).
            float y = touchPos.y / Screen.height;
            result.x = x * uguiSize.x;
            result.y = y * uguiSize.y;
            return result;
        }

        /// <summary>
        ///   Get UGUi canvasScaler referenceResolution size by canvasScaler
        /// </summary>
        public static Vector2 GetUGUISize(CanvasScaler canvasScaler)
        {
            Vector2 result = Vector2.zero;

            result.x = canvasScaler.referenceResolution.x;
            result.y = canvasScaler.referenceResolution.y;

            // Only MatchWidthOrHeight with a match value of exactly 0 or 1 changes the result. Any
            // other match value, or any other mode after the error log, returns the reference
            // resolution unchanged.
            if (canvasScaler.screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
            {
                if (canvasScaler.matchWidthOrHeight == 0)
                {
                    // Keeps the reference width and stretches the height to the screen's aspect.
                    // Example: a 720×1280 reference on a 1080×2340 screen gives a scale of 1.5 and
                    // a height of 1560.
                    result.y = Screen.height / (Screen.width / result.x);
                }
                else if (canvasScaler.matchWidthOrHeight == 1)
                {
                    // Mirror case: keeps the reference height and derives the width from the
                    // screen's aspect.
                    result.x = Screen.width / (Screen.height / result.y);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("对齐格式没有FIX");
            }

            return result;
        }

        /// <summary>
        ///   World Point To Canvas Point
        /// </summary>
        public static Vector2 WorldToScreenPoint(Vector3 uiWorldPosition)
        {
            Vector3 screenPoint = UICanvas.Instance.uiCamera.WorldToScreenPoint(uiWorldPosition);
            Vector2 scalerSize  = UICanvas.Instance.canvasScaler.referenceResolution;
            // Scales each axis by the reference resolution over the screen size, with no
            // match-mode correction, and the Vector2 return drops depth. Example: screen point
            // (540, 960) on a 1080×1920 screen with a 720×1280 reference becomes (360, 640).
            screenPoint.x *= scalerSize.x * 1 / Screen.width;
            screenPoint.y *= scalerSize.y * 1 / Screen.height;
            return screenPoint;
        }

        /// <summary>
        ///   World Point To Canvas Point
        /// </summary>
        public static Vector2 WorldToScreenPoint(RectTransform ui)
        {
            return WorldToScreenPoint(ui.position);
        }

        /// <summary>
        ///   适配过后的真实画布大小
        /// </summary>
        public static Vector2 GetContainerSize(CanvasScaler uiScaler)
        {
            Vector2 designSize = uiScaler.referenceResolution;
            Vector2 result     = Vector2.zero;

            // Chooses which axis keeps its design length, and MatchScreen derives the other one. A
            // fractional matchWidthOrHeight matches neither branch, so the result stays (0, 0).
            switch (uiScaler.screenMatchMode)
            {
            case CanvasScaler.ScreenMatchMode.MatchWidthOrHeight:
            {
                if (uiScaler.matchWidthOrHeight == 0)
                {
                    result = MatchScreen(true, designSize);
                }
                else if (uiScaler.matchWidthOrHeight == 1)
                {
                    result = MatchScreen(false, designSize);
                }
            }
                break;
            case CanvasScaler.ScreenMatchMode.Expand:
            {
                float widthRatio  = Screen.width / designSize.x;
                float heightRatio = Screen.height / designSize.y;

                // Expand keeps the axis with the smaller screen-to-design ratio, so the whole
                // design fits on screen. Example: 720×1280 on 1080×2340 gives ratios of 1.5 and
                // about 1.83, so the width is kept and the result is 720×1560.
                if (widthRatio < heightRatio)
                {
                    result = MatchScreen(true, designSize);
                }
                else
                {
                    result = MatchScreen(false, designSize);
                }
            }
                break;
            case CanvasScaler.ScreenMatchMode.Shrink:
            {
                float widthRatio  = Screen.width / designSize.x;
                float heightRatio = Screen.height / designSize.y;

                // Shrink keeps the axis with the larger ratio. The same example keeps a height of
                // 1280, and the width becomes 1080 / 1.828 ≈ 591.
                if (widthRatio > heightRatio)
                {
                    result = MatchScreen(true, designSize);
                }
                else
                {
                    result = MatchScreen(false, designSize);
                }
            }
                break;
            }

            return result;
        }

        /// <summary>
        /// Keeps the chosen axis at its design length and divides the other screen length by the
        /// same pixels-per-unit ratio, so the result has the screen's aspect.
        /// </summary>
        private static Vector2 MatchScreen(bool matchWidth, Vector2 designSize)
        {
            Vector2 result = Vector2.zero;

            if (matchWidth)
            {
                float widthRatio = Screen.width / designSize.x;
                result.x = designSize.x;
                result.y = Screen.height / widthRatio;
            }
            else
            {
                float heightRatio = Screen.height / designSize.y;
                result.y = designSize.y;
                result.x = Screen.width / heightRatio;
            }
            return result;
        }

        internal static void DOKill(Component target)
        {
            // Kills every tween whose target is this component. That includes tweens from the
            // DOTween.To wrappers below, because they call SetTarget.
            ShortcutExtensions.DOKill(target);
        }

        internal static Tweener DOScale(Transform target,
                                        Vector3   endValue,
                                        float     duration,
                                        UIEase    uiEase    = UIEase.Linear, float delayTime = 0,
                                        TweenCallback action = null)
        {
            // A numeric cast into Ease, which relies on UIEase mirroring that enum's order.
            Ease ease = (Ease) uiEase;
            return ShortcutExtensions.DOScale(target, endValue, duration)
                                     .SetEase(ease)
                                     .SetUpdate(true)
                                     .SetDelay(delayTime)
                                     .OnComplete(action);
        }

        internal static Tweener DOScale(Transform target,
                                        float     endValue,
                                        float     duration,
                                        UIEase    uiEase    = UIEase.Linear, float delayTime = 0,
                                        TweenCallback action = null)
        {
            Ease ease = (Ease) uiEase;
            // Uniform overload: the float end value is applied to all three axes.
            return ShortcutExtensions.DOScale(target, endValue, duration)
                                     .SetEase(ease)
                                     .SetUpdate(true)
                                     .SetDelay(delayTime)
                                     .OnComplete(action);
        }

        internal static Tweener DOAnchorPos(RectTransform target,
                                            Vector2       endValue,
                                            float         duration,
                                            UIEase        uiEase    = UIEase.Linear, float delayTime = 0,
                                            TweenCallback action = null)
        {
            Ease ease = (Ease) uiEase;
            // Built with DOTween.To over anchoredPosition. SetOptions(false) turns off snapping to
            // whole numbers, and SetTarget lets DOKill on the RectTransform stop the tween.
            return DOTween.To(() =>
                              {
                                  return target.anchoredPosition;
                              }, x =>
                              {
                                  target.anchoredPosition =
                                      x;
                              }, endValue, duration)
                          .SetOptions(false)
                          .SetTarget(target)
                          .SetEase(ease)
                          .SetUpdate(true)
                          .SetDelay(delayTime)
                          .OnComplete(action);
        }

        internal static Tweener DOFade(CanvasGroup target,
                                       float       endValue,
                                       float       duration,
                                       float       delayTime = 0, TweenCallback action = null)
        {
            // The ease is always Linear, because this wrapper takes no ease parameter.
            return DOTween.To(() =>
                              {
                                  return target.alpha;
                              }, x =>
                              {
                                  target.alpha =
                                      x;
                              }, endValue, duration)
                          .SetTarget(target)
                          .SetEase(Ease.Linear)
                          .SetUpdate(true)
                          .SetDelay(delayTime)
                          .OnComplete(action);
        }

        internal static Tweener DOColor(Image target,
                                        Color endValue,
                                        float duration,
                                        float delayTime = 0, TweenCallback action = null)
        {
            // Tweens the whole Color, alpha included, linearly and independent of the time scale.
            return DOTween.To(() =>
                              {
                                  return target.color;
                              }, x =>
                              {
                                  target.color =
                                      x;
                              }, endValue, duration)
                          .SetTarget(target)
                          .SetEase(Ease.Linear)
                          .SetUpdate(true)
                          .SetDelay(delayTime)
                          .OnComplete(action);
        }
    }
}
