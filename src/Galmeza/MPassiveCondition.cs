/*
 * A passive condition row, matched on psvCondId by MasterDataPassiveCondition.
 */
namespace Galmeza
{
    public class MPassiveCondition
    {
        public int psvCondId;
        public int condId;
    }
}
