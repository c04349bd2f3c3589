/// <summary>
/// Enums for list item corners, arrangement direction and snap progress, each numbered from zero.
/// </summary>
public enum ItemCornerEnum
{
    LeftBottom,
    LeftTop,
    RightTop,
    RightBottom,
}

public enum ListItemArrangeType
{
    TopToBottom,
    BottomToTop,
    LeftToRight,
    RightToLeft,
}

public enum SnapStatus
{
    NoTargetSet,
    TargetHasSet,
    SnapMoving,
    SnapMoveFinish,
}
