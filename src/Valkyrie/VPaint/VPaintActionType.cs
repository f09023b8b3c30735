/*
 * Color adjustments: hue shift, saturation, brightness, opacity, contrast and tint.
 */
namespace Valkyrie.VPaint
{
    public enum VPaintActionType
    {
        HueShift,
        Saturation,
        Brightness,
        OpacityAdjustment,
        Contrast,
        TintColor
    }
}
