// Stand-in for the CircularBuffer library type that SRDebugger's profiler service interface names for its recent
// frames; the profiler is not part of this build, so nothing fills one.
namespace CircularBuffer
{
	public class CircularBuffer<T> { }
}
