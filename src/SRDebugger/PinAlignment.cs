/*
 * Four corner positions, TopLeft through BottomRight, valued zero to three.
 */
namespace SRDebugger
{
    public enum PinAlignment
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
