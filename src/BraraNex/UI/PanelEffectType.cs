/*
 * Lists the animations a panel can use, each shown in the inspector under its Chinese label
 * through Odin's LabelText attribute.
 */
using Sirenix.OdinInspector;

namespace BraraNex.UI
{
    /// <summary>
    /// Values are pinned from 0 to 6, so stored numbers keep their meaning if members are
    /// reordered.
    /// </summary>
    public enum PanelEffectType
    {
        [LabelText("缩放")]
        zoom = 0,
        [LabelText("淡入淡出")]
        fade = 1,
        [LabelText("左侧滑动")]
        slide_left = 2,
        [LabelText("右侧滑动")]
        slide_right = 3,
        [LabelText("上方滑动")]
        slide_up = 4,
        [LabelText("下方滑动")]
        slide_down = 5,
        [LabelText("随机滑动")]
        slide_random = 6,
    }
}
