/*
 * Passive effect table; GetPassiveEffectData returns the first matching psvEffectId row, or null.
 */
namespace Galmeza
{
    public class MasterDataPassiveEffect : MsgPackData<MasterDataPassiveEffect, MPassiveEffect>
    {
        public static MPassiveEffect GetPassiveEffectData(long id)
        {
            return Find(r => r.psvEffectId == id);
        }
    }
}
