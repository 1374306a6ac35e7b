/*
 * Settable alignment, expanded state and visible state for a docked console.
 */
namespace SRDebugger.Services
{
    public interface IDockConsoleService
    {
        SRDebugger.ConsoleAlignment Alignment { get; set; }
        bool IsExpanded { get; set; }
        bool IsVisible { get; set; }
    }
}
