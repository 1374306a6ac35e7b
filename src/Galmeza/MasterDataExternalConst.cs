/*
 * Key lookup in the external constant table; the first match wins, and a missing key gives null.
 */
namespace Galmeza
{
    public class MasterDataExternalConst : MsgPackData<MasterDataExternalConst, MExternalConst>
    {
        public static MExternalConst GetExternalConstData(string key)
        {
            return Find(r => r.key == key);
        }
    }
}
