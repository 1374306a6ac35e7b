/*
 * A character's master row, read through MasterDataCharacter.
 */
namespace Galmeza
{
    public class MCharacter
    {
        public int chid;
        public string strChid;
    }
}
