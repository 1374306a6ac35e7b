/*
 * Dictionary wrapper that exposes the dictionary it wraps as an object.
 */
namespace Newtonsoft.Json.Utilities
{
    using System.Collections;

    internal interface IWrappedDictionary : ICollection, IDictionary, IEnumerable
    {
        object UnderlyingDictionary { get; }
    }
}
