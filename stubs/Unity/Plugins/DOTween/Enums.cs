// Stand-in for DOTween's enums (DG.Tweening): eases, loop types, rotate and path modes.
namespace DG.Tweening
{
    // Same names in the same order as BraraNex.UI.Utils.UIEase, which is cast straight to Ease.
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    // Fast takes the shortest way to the angle; FastBeyond360 turns through the full value given.
    public enum RotateMode { Fast, FastBeyond360 }

    public enum PathType { Linear, CatmullRom }

    // Only orients a look-ahead target in the real plugin; the stand-in moves the same in both.
    public enum PathMode { Full3D, TopDown2D }
}
