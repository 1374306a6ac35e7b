/*
 * Legendia table; GetLegendiaData returns the first row whose lgdId matches, else null.
 */
namespace Galmeza
{
    public class MasterDataLegendia : MsgPackData<MasterDataLegendia, MLegendia>
    {
        public static MLegendia GetLegendiaData(long id)
        {
            return Find(r => r.lgdId == id);
        }
    }
}
