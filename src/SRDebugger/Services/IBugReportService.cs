/*
 * Sends a bug report with a completion callback and a progress callback that defaults to null.
 */
namespace SRDebugger.Services
{
    public interface IBugReportService
    {
        void SendBugReport(SRDebugger.BugReport report, BugReportCompleteCallback completeHandler, BugReportProgressCallback progressCallback = null);
    }
}
