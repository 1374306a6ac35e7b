// Stand-in for the string obfuscator's runtime (aa.Decrypt), which reveals literals hidden at build time.
// The hidden strings are not recovered here: every literal decodes to an empty string.
namespace aa
{
	public static class Decrypt
	{
		public static string DecryptLiteral(byte[] data, bool flag)
		{
			return string.Empty;
		}
	}
}
