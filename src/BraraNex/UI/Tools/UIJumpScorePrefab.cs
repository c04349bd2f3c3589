/*
 * Pops up a floating score label and then moves it to an end point. Show resets every tuning field
 * to its default, sets the text and schedules RunAction 0.03 seconds later. RunAction works out
 * the start and end points, then fades and scales the label in with an OutBack ease. After
 * delayTime it moves the label, either straight or along a three-point curve, and can fade and
 * rescale it on the way. When the move ends, Remove passes the object to Pool.Remove and invokes
 * actionDone.
 */
using System.Collections.Generic;
using DG.Tweening;
using BraraNex.UI;
using BraraNex.UI.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BraraNex.UI.Tools
{
    internal class UIJumpScorePrefab : UIComponent
    {
        /// <summary>
        /// Set in the inspector. When it is left empty, Show falls back to a TextMeshProUGUI on
        /// this object.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI m_Text = null;
        /// <summary>
        /// Looked up by the first Show and kept across later reuses of this instance.
        /// </summary>
        private RectTransform   m_RectTransform;
        /// <summary>
        /// Show adds one if the object has none. Its alpha drives both the fade-in and the
        /// fade-out.
        /// </summary>
        private CanvasGroup     m_CanvasGroup;

        [HideInInspector]
        internal int fontSize;

        /// <summary>
        /// Start point in canvas units. With no spawn transform and a zero value, the label starts
        /// at the origin.
        /// </summary>
        [HideInInspector]
        internal Vector2 spawnPosition;

        /// <summary>
        /// When set, its canvas point replaces spawnPosition.
        /// </summary>
        [HideInInspector]
        internal Transform spawn;

        /// <summary>
        /// End point. If it is left at zero with no target, it becomes 300 units above the start.
        /// </summary>
        [HideInInspector]
        internal Vector2 targetPosition;

        [HideInInspector]
        internal Transform target;

        /// <summary>
        /// usePath swaps the straight move for a curved one, useFade fades the label out at the
        /// end, and useDrift adds random offsets to the start and end points.
        /// </summary>
        [HideInInspector]
        internal bool usePath, useFade, useDrift;
        /// <summary>
        /// Invoked right after the object is passed to Pool.Remove.
        /// </summary>
        [HideInInspector]
        internal UnityAction actionDone;

        /// <summary>
        /// Passed to SetUpdate. When true, the tweens ignore Time.timeScale.
        /// </summary>
        [HideInInspector]
        internal bool useUpdate = true;

        [HideInInspector]
        internal float targetScale = 1;
        [HideInInspector]
        internal Color color       = Color.white;
        /// <summary>
        /// Pause between the end of the scale-in and the start of the move.
        /// </summary>
        [HideInInspector]
        internal float delayTime   = 0.5f;
        /// <summary>
        /// Length of the straight move and of the scale change. The scale-in and fade lengths are
        /// also derived from it.
        /// </summary>
        [HideInInspector]
        internal float actionTime  = 0.8f;

        /// <summary>
        /// Resets every tuning field, so callers must change fields after calling Show, not before.
        /// The animation starts later in RunAction.
        /// </summary>
        internal void Show(string value)
        {
            spawn = null;

            spawnPosition = Vector2.zero;
            targetPosition = Vector2.zero;
            target         = null;
            useFade        = true;
            usePath        = useDrift = false;
            color          = Color.white;
            delayTime      = 0.5f;
            actionTime     = 0.8f;
            targetScale    = 1;
            fontSize       = 34;

            if (m_RectTransform == null)
                m_RectTransform = GetComponent<RectTransform>();
            if (m_Text == null)
                m_Text = GetComponent<TextMeshProUGUI>();
            if (m_CanvasGroup == null)
                m_CanvasGroup = GetComponent<CanvasGroup>();
            if (m_CanvasGroup == null)
                m_CanvasGroup = gameObject.AddComponent<CanvasGroup>();
            m_CanvasGroup.blocksRaycasts = false;

            // Stops tweens left over from an earlier use of this instance, so they cannot keep
            // driving position, scale or alpha.
            m_RectTransform.DOKill();
            m_CanvasGroup.DOKill();
            m_Text.text = value;

            // Invoke calls RunAction by name after 0.03 s of scaled time. Field values set within
            // that window are the ones RunAction reads.
            Invoke("RunAction", 0.03f);
        }

        private void FixSpawnPosition()
        {
            FixPosition(spawn, spawnPosition, true);
        }

        private void FixTargetPosition()
        {
            FixPosition(target, targetPosition, false);
        }

        /// <summary>
        /// Turns one end point into canvas units. A zero position with no transform counts as
        /// unset: the target then becomes spawnPosition plus 300 up, and the spawn becomes the
        /// origin. A non-zero position with no transform is kept, and a transform always wins over
        /// a position. Example: with both ends unset, the spawn is (0, 0) and the target is (0,
        /// 300).
        /// </summary>
        private void FixPosition(Transform t, Vector2 position, bool isSpawn)
        {
            if (t == null && position == Vector2.zero)
            {
                if (isSpawn == false)
                {
                    // Needs spawnPosition to be resolved already, which is why RunAction resolves
                    // the spawn point first.
                    targetPosition = spawnPosition + Vector2.up * 300;
                }
                else
                {
                    spawnPosition = Vector2.zero;
                }
            }
            else if (t == null && position != Vector2.zero)
            {
            }
            else
            {
                if (t != null)
                {
                    if (isSpawn == false)
                    {
                        targetPosition = Utils.UIToCanvasPoint(t);
                    }
                    else
                    {
                        spawnPosition = Utils.UIToCanvasPoint(t);
                    }
                }
            }

            if (useDrift)
            {
                if (isSpawn)
                {
                    spawnPosition = spawnPosition.Randomize(20, -1, 1);
                }
                else
                {
                    // Uses the integer Random.Range, so the shift is a whole number from -20 to
                    // 19.
                    targetPosition.x += Random.Range(-20, 20);
                }
            }
        }

        private void Remove()
        {
            Pool.Remove(gameObject);
            actionDone?.Invoke();
        }

        private void RunAction()
        {
            // The order matters: the default target is derived from the resolved spawn point,
            // including any drift.
            FixSpawnPosition();
            FixTargetPosition();

            m_RectTransform.localPosition = Vector2.zero;
            m_RectTransform.anchoredPosition   = spawnPosition + Vector2.zero;
            // Alpha and scale start at zero, so the label stays invisible until the pop-in tweens
            // run.
            m_CanvasGroup.alpha           = 0;

            // The scale-in lasts a quarter of actionTime, clamped to 0.2–1 s. For example, 0.8
            // gives 0.2, 2 gives 0.5, and 8 gives 1.
            float scaleTime = Mathf.Clamp(actionTime * 0.25f, 0.2f, 1);

            m_RectTransform.localScale = Vector3.zero;
            m_Text.color               = color;
            m_Text.fontSize            = fontSize;

            // The fade-in takes half the scale-in time, which is 0.1 s with default values.
            m_CanvasGroup.DOFade(1, scaleTime * 0.5f).SetUpdate(useUpdate);

            // Everything after the pop-in starts from its OnComplete, so delayTime counts from the
            // moment the scale reaches 1. The lambda reads the fields at that moment, not when
            // RunAction began.
            m_RectTransform.DOScale(1, scaleTime).SetUpdate(useUpdate).SetEase(Ease.OutBack).OnComplete(() =>
                                                                                                         {
                                                                                                             float fadeTime = actionTime * 0.5f;

                                                                                                             if (useFade)
                                                                                                             {
                                                                                                                 // The delay makes the fade end exactly when the
                                                                                                                 // straight move ends. With defaults, fadeTime is 0.4
                                                                                                                 // and the delay is 0.5 + 0.8 − 0.4 = 0.9, so the
                                                                                                                 // fade runs from 0.9 to 1.3 s, the same end as the
                                                                                                                 // move's 0.5 s delay plus 0.8 s.
                                                                                                                 m_CanvasGroup.DOFade(0, fadeTime)
                                                                                                                              .SetUpdate(useUpdate)
                                                                                                                              .SetEase(Ease.Linear)
                                                                                                                              .SetDelay(delayTime + actionTime - fadeTime);
                                                                                                             }

                                                                                                             // Skipped when targetScale is 1, because the pop-in
                                                                                                             // already ends at that scale.
                                                                                                             if (targetScale != 1)
                                                                                                             {
                                                                                                                 m_RectTransform.DOScale(targetScale, actionTime)
                                                                                                                                .SetUpdate(useUpdate).SetEase(Ease.InCirc).SetDelay(delayTime);
                                                                                                             }
                                                                                                             if (usePath == false)
                                                                                                             {
                                                                                                                 // Remove is only called from this tween or the path
                                                                                                                 // tween, so the object goes back when the move
                                                                                                                 // finishes.
                                                                                                                 m_RectTransform.DOAnchorPos(targetPosition, actionTime, false)
                                                                                                                                .SetUpdate(useUpdate)
                                                                                                                                .SetEase(Ease.InCirc).SetDelay(delayTime)
                                                                                                                                .OnComplete(Remove);
                                                                                                             }
                                                                                                             else
                                                                                                             {
                                                                                                                 // Builds a curve through the start, a point up to 60
                                                                                                                 // units off the start on each axis, and the target.
                                                                                                                 // DOLocalPath moves localPosition and runs for a
                                                                                                                 // constant 1.5 s rather than actionTime.
                                                                                                                 Vector3[] path = new Vector3[3];
                                                                                                                 path[0] = spawnPosition;
                                                                                                                 path[1] =
                                                                                                                     spawnPosition -
                                                                                                                     new Vector2(Random.Range(-60, 60), Random.Range(-60, 60));
                                                                                                                 path[2] = targetPosition;
                                                                                                                 m_RectTransform.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.TopDown2D, 10, null)
                                                                                                                                .SetEase(Ease.Linear)
                                                                                                                                .SetUpdate(useUpdate).SetDelay(delayTime)
                                                                                                                                .OnComplete(Remove);
                                                                                                             }
                                                                                                         });
        }
    }
}//UIJumpScorePrefab
