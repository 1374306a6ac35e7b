/*
 * Pins and unpins options, checks pin state, and toggles a pinned profiler, with order defaulting
 * to -1.
 */
namespace SRDebugger.Services
{
    using SRDebugger.Internal;

    public interface IPinnedUIService
    {
        bool HasPinned(OptionDefinition option);
        void Pin(OptionDefinition option, int order = -1);
        void Unpin(OptionDefinition option);

        bool IsProfilerPinned { get; set; }
    }
}
