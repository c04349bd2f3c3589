/*
 * Groups the option enums for camera transitions, update timing, auto scaling, movement plane,
 * follow axes, trigger shape and rail toggling. Each member takes its declaration index, so the
 * first member of each enum is the value an unset field holds.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionsFXShaders
	{
		Fade,
		Circle,
		Shutters,
		Wipe,
		Blinds,
		Texture
	}
	
	public enum TransitionFXSide
	{
		Left,
		Right,
		Up,
		Down
	}
	
	public enum TransitionFXDirection
	{
		Horizontal,
		Vertical
	}
	
	public enum UpdateType
	{
		LateUpdate,
		FixedUpdate,
        ManualUpdate
	}

	public enum AutoScaleMode
	{
		None,
		Floor,
		Ceil,
		Round
	}

	public enum MovementAxis
	{
		XY,
		XZ,
        YZ
	}

	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}

	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}

	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}

	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}
}
