/*
 * Service contract that exposes a read-only IsLoaded flag.
 */
namespace SRF.Service
{
    public interface IAsyncService
    {
        bool IsLoaded { get; }
    }
}
