/*
 * Node contract exposing an XML declaration's settable encoding and standalone text and its
 * read-only version.
 */
namespace Newtonsoft.Json.Converters
{
    using System;

    internal interface IXmlDeclaration : IXmlNode
    {
        string Encoding { get; set; }

        string Standalone { get; set; }

        string Version { get; }
    }
}
