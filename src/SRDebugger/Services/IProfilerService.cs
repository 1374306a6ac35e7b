/*
 * Exposes the last and average frame times and a circular buffer of frame samples.
 */
namespace SRDebugger.Services
{
    using CircularBuffer;

    public interface IProfilerService
    {
        float AverageFrameTime { get; }
        CircularBuffer<ProfilerFrame> FrameBuffer { get; }
        float LastFrameTime { get; }
    }
}
