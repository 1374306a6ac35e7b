/*
 * Internal contract exposing the metadata class type that an attribute names.
 */
namespace Newtonsoft.Json.Serialization
{
    using System;

    internal interface IMetadataTypeAttribute
    {
        Type MetadataClassType { get; }
    }
}
