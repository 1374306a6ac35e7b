// Stand-in for the data types of the SRDebugger in-game debug console that its service interfaces in src/SRDebugger
// name; the debugger itself is not part of this build.
namespace SRDebugger
{
	public class ConsoleEntry { }
	public class BugReport { }
}

namespace SRDebugger.Internal
{
	public class OptionDefinition { }
}
