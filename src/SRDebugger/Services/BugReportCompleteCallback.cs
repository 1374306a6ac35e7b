/*
 * Callback that receives a success flag and an error message when a bug report finishes.
 */
namespace SRDebugger.Services
{
    public delegate void BugReportCompleteCallback(bool didSucceed, string errorMessage);
}
