/*
 * Exposes a Unity camera through a single read-only property.
 */
namespace SRDebugger.Services
{
    using UnityEngine;

    public interface IDebugCameraService
    {
        Camera Camera { get; }
    }
}
