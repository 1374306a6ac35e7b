/*
 * Token sequence whose indexer takes a key and yields a sequence of tokens.
 */
namespace Newtonsoft.Json.Linq
{
    using System.Collections;
    using System.Collections.Generic;

    public interface IJEnumerable<T> : IEnumerable, IEnumerable<T> where T: JToken
    {
        IJEnumerable<JToken> this[object key] { get; }
    }
}
