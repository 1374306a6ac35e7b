/*
 * A skill's master row; MasterDataSkill.GetSKillData matches on sid.
 */
namespace Galmeza
{
    public class MSkill
    {
        public int sid;
        public string name;
        public string description;
        public int ct;
    }
}
