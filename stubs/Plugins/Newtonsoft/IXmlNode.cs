// Stand-in for Json.NET's IXmlNode (Newtonsoft.Json.Converters), internal in the Newtonsoft.Json package and so
// not visible to the XML node interfaces in src/Newtonsoft, which extend it. Nothing calls its members.
namespace Newtonsoft.Json.Converters
{
	internal interface IXmlNode
	{
	}
}
