/*
 * A row of the saved master data's card table, loaded through MasterDataCard; each numbered field
 * is its own member.
 */
namespace Galmeza
{
    public class MCard
    {
        /// <summary>
        /// The key that MasterDataCard.GetCardData compares the requested id against.
        /// </summary>
        public int cid;
        public string strCid;
        public string name;
        public int rarity;
        public int hp;
        public int bsid1;
        public int bsid2;
        public int bsid3;
        public int bsid4;
        public int bswAttribute1;
        public int bswAttribute2;
        public int bswAttribute3;
        public int bswAttribute4;
        public int ssid1;
        public int ssid2;
        public int sswAttribute1;
        public int sswAttribute2;
        public int psvId;
    }
}
