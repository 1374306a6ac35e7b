/*
 * Request for the PartyUpdate API, sending the ids in listId.
 */
using System.Collections.Generic;

namespace Galmeza
{
    public class UpdatePartyDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.PartyUpdate; } }
        public List<long> listId;
    }
}
