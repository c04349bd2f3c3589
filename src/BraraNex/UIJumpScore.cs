using BraraNex.UI.Tools;
using UnityEngine;

namespace BraraNex
{
    /// <summary>
    /// Shows a pooled score pop-up on the UI layer.
    /// </summary>
    internal static class UIJumpScore
    {
        /// <summary>
        /// Spawns a "UIJumpScorePrefab", shows text rising from spawn (the canvas origin when
        /// null) and returns it so options can be set before its delayed start.
        /// </summary>
        internal static UIJumpScorePrefab Show(string text, Transform spawn)
        {
            GameObject go = Pool.Spawn("UIJumpScorePrefab", UICanvas.Instance.uiLayer);
            UIJumpScorePrefab popup = go.GetComponent<UIJumpScorePrefab>();
            popup.Show(text);
            popup.spawn = spawn;
            return popup;
        }
    }

    /// <summary>
    /// Option setters for a pop-up returned by UIJumpScore.Show; each returns it for chaining.
    /// </summary>
    internal static class UIJumpScoreDelta
    {
        internal static UIJumpScorePrefab SetColor(UIJumpScorePrefab popup, Color color)
        {
            popup.color = color;
            return popup;
        }

        // Random offsets on the spawn and target positions.
        internal static UIJumpScorePrefab SetDrift(UIJumpScorePrefab popup, bool useDrift)
        {
            popup.useDrift = useDrift;
            return popup;
        }

        // A curved path instead of a straight move.
        internal static UIJumpScorePrefab SetPath(UIJumpScorePrefab popup, bool usePath)
        {
            popup.usePath = usePath;
            return popup;
        }

        internal static UIJumpScorePrefab SetSize(UIJumpScorePrefab popup, int fontSize)
        {
            popup.fontSize = fontSize;
            return popup;
        }
    }
}
