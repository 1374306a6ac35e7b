/*
 * A passive's master row; MasterDataPassive.GetPassiveData matches on psvId.
 */
namespace Galmeza
{
    public class MPassive
    {
        public int psvId;
        public string psvCondIds;
        public string psvEffectIds;
    }
}
