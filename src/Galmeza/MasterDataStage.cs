/*
 * The stage table, with only MsgPackData's inherited row access.
 */
namespace Galmeza
{
    public class MasterDataStage : MsgPackData<MasterDataStage, MStage>
    {
    }
}
