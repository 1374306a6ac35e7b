/*
 * An item's master row; MasterDataItem.GetItemData matches on iid.
 */
namespace Galmeza
{
    public class MItem
    {
        public int iid;
        public string name;
    }
}
