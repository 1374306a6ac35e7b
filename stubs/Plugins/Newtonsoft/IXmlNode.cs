// Stand-in for Json.NET's IXmlNode (Newtonsoft.Json.Converters), internal in the Newtonsoft.Json package and so
// not visible to the XML node interfaces in src/Newtonsoft, which extend it. Nothing calls its members.
namespace Newtonsoft.Json.Converters
{
	/// <summary>A node of an XML document as the XML converter sees it.</summary>
	internal interface IXmlNode
	{
	}
}
