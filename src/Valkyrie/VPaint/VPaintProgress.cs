/*
 * Progress report pairing a numeric progress value with a status message.
 */
namespace Valkyrie.VPaint
{
    public struct VPaintProgress
    {
        public float progress;
        public string message;
    };
}
