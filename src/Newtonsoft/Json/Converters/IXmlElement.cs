/*
 * Element node contract that looks up a namespace prefix and attaches an attribute node.
 */
namespace Newtonsoft.Json.Converters
{
    internal interface IXmlElement : IXmlNode
    {
        string GetPrefixOfNamespace(string namespaceURI);
        void SetAttributeNode(IXmlNode attribute);
    }
}
