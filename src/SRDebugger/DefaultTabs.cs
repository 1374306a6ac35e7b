/*
 * Built-in debug panel tabs, from system information to the bug reporter.
 */
namespace SRDebugger
{
    using System;

    public enum DefaultTabs
    {
        SystemInformation,
        Options,
        Console,
        Profiler,
        BugReporter
    }
}
