/*
 * Maps a type to the contract describing how that type is serialized.
 */
namespace Newtonsoft.Json.Serialization
{
    using System;
    using System.Runtime.CompilerServices;

    public interface IContractResolver
    {
        JsonContract ResolveContract(Type type);
    }
}
