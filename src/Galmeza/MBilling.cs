/*
 * A billing product's master row, read through MasterDataBilling.
 */
namespace Galmeza
{
    public class MBilling
    {
        public string platformProductId;
        public string productName;
        public string productDesc;
        public int price;
    }
}
