/*
 * Passive table; GetPassiveData returns the first matching psvId row, else null.
 */
namespace Galmeza
{
    public class MasterDataPassive : MsgPackData<MasterDataPassive, MPassive>
    {
        public static MPassive GetPassiveData(long id)
        {
            return Find(r => r.psvId == id);
        }
    }
}
