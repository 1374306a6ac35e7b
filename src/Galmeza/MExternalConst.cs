/*
 * A key and value row, looked up by key through MasterDataExternalConst.
 */
namespace Galmeza
{
    public class MExternalConst
    {
        public string key;
        public string value;
    }
}
