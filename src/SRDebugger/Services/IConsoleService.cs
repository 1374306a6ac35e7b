/*
 * Console log contract with a clear call, an update event, two entry lists, and separate error,
 * warning and info counts.
 */
namespace SRDebugger.Services
{
    using SRDebugger;
    using System.Collections.Generic;

    public interface IConsoleService
    {
        void Clear();

        event ConsoleUpdatedEventHandler Updated;

        IList<ConsoleEntry> AllEntries { get; }
        int ErrorCount { get; }
        IList<ConsoleEntry> Entries { get; }
        int InfoCount { get; }
        int WarningCount { get; }
    }
}
