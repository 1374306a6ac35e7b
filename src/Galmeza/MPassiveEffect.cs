/*
 * A passive effect row, matched on psvEffectId by MasterDataPassiveEffect.
 */
namespace Galmeza
{
    public class MPassiveEffect
    {
        public int psvEffectId;
        public int effectId;
    }
}
