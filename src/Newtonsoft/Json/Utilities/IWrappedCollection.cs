/*
 * Collection wrapper that exposes the collection it wraps as an object.
 */
namespace Newtonsoft.Json.Utilities
{
    using System.Collections;

    internal interface IWrappedCollection : ICollection, IEnumerable, IList
    {
        object UnderlyingCollection { get; }
    }
}
