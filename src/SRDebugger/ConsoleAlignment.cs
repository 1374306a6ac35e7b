/*
 * Console edge placement, where Top is zero and Bottom is one.
 */
namespace SRDebugger
{
    public enum ConsoleAlignment
    {
        Top,
        Bottom
    }
}
