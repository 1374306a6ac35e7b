/*
 * One titled entry with a value and a flag that marks it private.
 */
namespace SRDebugger.Services
{
    public interface ISystemInfo
    {
        bool IsPrivate { get; }
        string Title { get; }
        object Value { get; }
    }
}
