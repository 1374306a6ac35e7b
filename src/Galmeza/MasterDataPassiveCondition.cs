/*
 * Passive condition table; GetPassiveConditionData returns the first row with that psvCondId, or
 * null if none.
 */
namespace Galmeza
{
    public class MasterDataPassiveCondition : MsgPackData<MasterDataPassiveCondition, MPassiveCondition>
    {
        public static MPassiveCondition GetPassiveConditionData(long id)
        {
            return Find(r => r.psvCondId == id);
        }
    }
}
