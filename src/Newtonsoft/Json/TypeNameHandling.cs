/*
 * Flags enum in which All is 3, combining Objects and Arrays but not Auto, which is 4.
 */
namespace Newtonsoft.Json
{
    using System;

    [Flags]
    public enum TypeNameHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        Auto = 4,
        All = 3
    }
}
