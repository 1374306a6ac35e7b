using System;

namespace Galmeza
{
    /// <summary>
    /// The player's card row: id is the row (what the deck holds), cid the master card.
    /// </summary>
    [Serializable]
    public class TUserCard
    {
        public long id;
        public long uid;
        public int cid;
        public int favoriteFlag;
    }
}
