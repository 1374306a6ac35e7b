/*
 * Skill table; GetSKillData returns the first row with that sid, else null.
 */
namespace Galmeza
{
    public class MasterDataSkill : MsgPackData<MasterDataSkill, MSkill>
    {
        public static MSkill GetSKillData(long id)
        {
            return Find(r => r.sid == id);
        }
    }
}
