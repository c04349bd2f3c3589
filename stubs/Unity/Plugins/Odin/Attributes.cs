// Stand-in for Odin Inspector's attributes (Sirenix.OdinInspector): inspector hints, data only.
using System;

namespace Sirenix.OdinInspector
{
    public enum InfoMessageType { None, Info, Warning, Error }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleGroupAttribute : Attribute
    {
        public string GroupName;
        public TitleGroupAttribute(string title) { GroupName = title; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public string GroupName;
        public BoxGroupAttribute(string group) { GroupName = group; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LabelTextAttribute : Attribute
    {
        public string Text;
        public LabelTextAttribute(string text) { Text = text; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Message, VisibleIf;
        public InfoMessageType InfoMessageType = InfoMessageType.Info;
        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info, string visibleIfMemberName = null)
        {
            Message = message; InfoMessageType = infoMessageType; VisibleIf = visibleIfMemberName;
        }
        public InfoBoxAttribute(string message, string visibleIfMemberName) { Message = message; VisibleIf = visibleIfMemberName; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertyRangeAttribute : Attribute
    {
        public double Min, Max;
        public PropertyRangeAttribute(double min, double max) { Min = min; Max = max; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class OnValueChangedAttribute : Attribute
    {
        public string MethodName;
        public bool IncludeChildren;
        public OnValueChangedAttribute(string methodName, bool includeChildren = false) { MethodName = methodName; IncludeChildren = includeChildren; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool ShowIndexLabels { get; set; }
        public string ListElementLabelName { get; set; }
    }

    // Shown when the member equals the value (true when none is given); may be stacked.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public string MemberName;
        public object Value;
        /// <summary>
        /// The animate argument is ignored in this stub, unlike Odin, which keeps it in an Animate
        /// field.
        /// </summary>
        public ShowIfAttribute(string memberName, bool animate = true) { MemberName = memberName; }
        public ShowIfAttribute(string memberName, object optionalValue, bool animate = true) { MemberName = memberName; Value = optionalValue; }
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInEditorModeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInPlayModeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class EnumToggleButtonsAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideLabelAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class PropertyTooltipAttribute : Attribute
    {
        public string Tooltip;
        public PropertyTooltipAttribute(string tooltip) { Tooltip = tooltip; }
    }
}
