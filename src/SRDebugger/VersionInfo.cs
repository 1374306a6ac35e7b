/*
 * Holds the version string as a const, so the compiler copies its value into every caller.
 */
namespace SRDebugger
{
    using System;

    public static class VersionInfo
    {
        public const string Version = "1.4.6";
    }
}
