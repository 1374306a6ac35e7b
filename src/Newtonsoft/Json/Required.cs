/*
 * How strictly a member must appear: by default, allowing null, or always.
 */
namespace Newtonsoft.Json
{
    public enum Required
    {
        Default,
        AllowNull,
        Always
    }
}
