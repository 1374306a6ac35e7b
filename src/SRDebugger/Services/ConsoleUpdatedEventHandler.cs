/*
 * Handler called with the console service whose contents were updated.
 */
namespace SRDebugger.Services
{
    using System.Runtime.CompilerServices;

    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);
}
