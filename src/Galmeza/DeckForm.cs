using System;
using System.Collections.Generic;

namespace Galmeza
{
    /// <summary>
    /// Answer of the card, deck, favorite, party and legendia requests; a list left out (null) is
    /// unchanged.
    /// </summary>
    [Serializable]
    public class DeckForm
    {
        public List<UserCardDto> listUserCardDto;
        public List<long> listDeckId;
        public List<long> listPartyId;
        public List<UserLgdDto> listUserLgdDto;
        public List<int> listEquipLgdId;
    }
}
