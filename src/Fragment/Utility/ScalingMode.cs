/*
 * Ways of scaling: stretch, fit height, fit width, touch inside or touch outside.
 */
namespace Fragment.Utility
{
	public enum ScalingMode
	{
		Stretch,
		FitHeight,
		FitWidth,
		TouchInside,
		TouchOutside
	}
}
