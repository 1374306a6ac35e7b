/*
 * Callback that reports whether an action finished successfully.
 */
namespace SRDebugger
{
    public delegate void ActionCompleteCallback(bool success);
}
