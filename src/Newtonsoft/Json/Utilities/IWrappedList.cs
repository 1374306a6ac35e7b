/*
 * List wrapper that exposes the list it wraps as an object.
 */
namespace Newtonsoft.Json.Utilities
{
    using System.Collections;

    internal interface IWrappedList : ICollection, IEnumerable, IList
    {
        object UnderlyingList { get; }
    }
}
