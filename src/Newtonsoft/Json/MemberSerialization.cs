/*
 * Chooses between serializing members unless they are excluded and serializing only members that
 * are included.
 */
namespace Newtonsoft.Json
{
    public enum MemberSerialization
    {
        OptOut,
        OptIn
    }
}
