/*
 * Settable enable flag and corner position for the debug trigger.
 */
namespace SRDebugger.Services
{
    public interface IDebugTriggerService
    {
        bool IsEnabled { get; set; }
        SRDebugger.PinAlignment Position { get; set; }
    }
}
