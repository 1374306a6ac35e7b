/*
 * Item table; GetItemData returns the first row with that iid, else null.
 */
namespace Galmeza
{
    public class MasterDataItem : MsgPackData<MasterDataItem, MItem>
    {
        public static MItem GetItemData(long id)
        {
            return Find(r => r.iid == id);
        }
    }
}
