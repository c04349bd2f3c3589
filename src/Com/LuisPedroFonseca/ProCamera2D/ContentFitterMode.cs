/*
 * Three ways content can be fitted: by aspect ratio, by fixed width or by fixed height.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum ContentFitterMode
	{
		AspectRatio,
		FixedWidth,
		FixedHeight
	}
}
