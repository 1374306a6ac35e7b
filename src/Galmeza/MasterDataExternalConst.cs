namespace Galmeza
{
    public class MasterDataExternalConst : MsgPackData<MasterDataExternalConst, MExternalConst>
    {
        public static MExternalConst GetExternalConstData(string id)
        {
            return Find(r => r.key == id);
        }
    }
}
