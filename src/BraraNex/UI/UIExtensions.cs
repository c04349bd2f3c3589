/*
 * Lets UIDrag, RectTransform, CanvasScaler and Vector2 values call the Utils helpers with
 * extension syntax. Every method except Randomize passes its arguments unchanged to the Utils
 * method of the same name and returns its result, so the behavior is Utils'; a signature change
 * there must be matched here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BraraNex.UI
{
    /// <summary>
    /// Extension forms of Utils' helpers, plus Vector2.Randomize.
    /// </summary>
    public static class UIExtensions
    {
        internal static void AddDragTweener(this UIDrag drag, Tweener tweener)
        {
            Utils.AddDragTweener(drag, tweener);
        }

        internal static void RemoveDragTweener(this UIDrag drag)
        {
            Utils.RemoveDragTweener(drag);
        }

        internal static void ChangeDragTweenerEndValue(this UIDrag drag, Vector2 newEndValue, TweenCallback noTweenerAction)
        {
            Utils.ChangeDragTweenerEndValue(drag, newEndValue, noTweenerAction);
        }

        /// <summary>
        /// notCompleteAction may be omitted; its null default goes to Utils unchanged.
        /// </summary>
        internal static void CheckDragTweenerIsComplete(this UIDrag drag, TweenCallback completeAction,
                                                        TweenCallback notCompleteAction = null)
        {
            Utils.CheckDragTweenerIsComplete(drag, completeAction, notCompleteAction);
        }

        /// <summary>
        /// The Tweener built by Utils is handed back so the caller can hold or stop it.
        /// </summary>
        internal static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration,
                                            Utils.UIEase uiEase, float delayTime, TweenCallback action)
        {
            return Utils.DOAnchorPos(target, endValue, duration, uiEase, delayTime, action);
        }

        public static Vector2 WorldToScreenPoint(this RectTransform ui)
        {
            return Utils.WorldToScreenPoint(ui);
        }

        public static Vector2 TouchToUGUI(this CanvasScaler canvasScaler)
        {
            return Utils.TouchToUGUI(canvasScaler);
        }

        /// <summary>
        /// Adds range times a random value in [min, max] to each axis, e.g. (20, -1, 1) drifts up
        /// to 20 units either way.
        /// </summary>
        public static Vector2 Randomize(this Vector2 v, float range, float min, float max)
        {
            // x and y each draw their own random value; range 20, min -1, max 1 with draws 0.5 and
            // -0.25 moves (0,0) to (10,-5).
            return new Vector2(v.x + range * Random.Range(min, max), v.y + range * Random.Range(min, max));
        }
    }
}
