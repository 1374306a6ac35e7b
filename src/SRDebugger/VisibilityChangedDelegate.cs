/*
 * Callback that receives the new visibility state as a boolean.
 */
namespace SRDebugger
{
    public delegate void VisibilityChangedDelegate(bool isVisible);
}
