/*
 * One profiler sample holding the frame time plus update, render and other times, all as doubles.
 */
namespace SRDebugger.Services
{
    public struct ProfilerFrame
    {
        public double FrameTime;
        public double OtherTime;
        public double RenderTime;
        public double UpdateTime;
    }
}
