/*
 * Deck swap request carrying one id list to add and one to remove.
 */
using System.Collections.Generic;

namespace Galmeza
{
    public class SwapDeckDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.DeckSwap; } }
        public List<long> listAddId;
        public List<long> listRemoveId;
    }
}
