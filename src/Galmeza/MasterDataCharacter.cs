namespace Galmeza
{
    public class MasterDataCharacter : MsgPackData<MasterDataCharacter, MCharacter>
    {
        public static MCharacter GetCharacterData(long id)
        {
            return Find(r => r.chid == id);
        }
    }
}
