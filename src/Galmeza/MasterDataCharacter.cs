/*
 * The character table, with only MsgPackData's inherited row access.
 */
namespace Galmeza
{
    public class MasterDataCharacter : MsgPackData<MasterDataCharacter, MCharacter>
    {
    }
}
