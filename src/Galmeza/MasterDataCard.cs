/*
 * Card table; GetCardData returns the first row with that cid, else null.
 */
namespace Galmeza
{
    public class MasterDataCard : MsgPackData<MasterDataCard, MCard>
    {
        public static MCard GetCardData(long id)
        {
            return Find(r => r.cid == id);
        }
    }
}
