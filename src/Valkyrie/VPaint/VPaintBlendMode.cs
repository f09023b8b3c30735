namespace Valkyrie.VPaint
{

    /// <summary>
    /// What blend mode to amalgamate new colors with old
    /// </summary>
    public enum VPaintBlendMode
    {
        Opaque,         // simply overwrites old colors
        Additive,       // adds new color to old
        Multiply,       // multiplies new color with old
        Overlay
    }
}
