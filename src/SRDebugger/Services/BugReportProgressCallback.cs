/*
 * Callback that receives a float progress value while a bug report is sent.
 */
namespace SRDebugger.Services
{
    public delegate void BugReportProgressCallback(float progress);
}
