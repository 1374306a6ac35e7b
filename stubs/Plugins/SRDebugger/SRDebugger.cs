// Stand-in for the data types of the SRDebugger in-game debug console that its service interfaces in src/SRDebugger
// name; the debugger itself is not part of this build.
namespace SRDebugger
{
	public class ConsoleEntry
	{
		public string Message;
		public string StackTrace;
		public int Count = 1;
	}

	public class BugReport
	{
		public string Email;
		public string UserDescription;
		public ConsoleEntry[] ConsoleLog;
		public byte[] ScreenshotData;
	}
}

namespace SRDebugger.Internal
{
	public class OptionDefinition
	{
		public string Name;
		public string Category;
		public int SortPriority;
	}
}
