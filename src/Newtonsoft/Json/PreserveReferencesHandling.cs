/*
 * Flags enum in which All equals Objects plus Arrays, so 1 | 2 gives 3.
 */
namespace Newtonsoft.Json
{
    using System;

    [Flags]
    public enum PreserveReferencesHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        All = 3
    }
}
