/*
 * The billing table; its row access comes from MsgPackData.
 */
namespace Galmeza
{
    public class MasterDataBilling : MsgPackData<MasterDataBilling, MBilling>
    {
    }
}
