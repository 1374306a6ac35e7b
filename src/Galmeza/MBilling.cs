namespace Galmeza
{
    public class MBilling
    {
        public int billingId;
        public string platformProductId;
        public string productName;
        public string productDesc;
        public int price;
        public string adjustToken;
    }
}
