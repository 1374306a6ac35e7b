using System;

namespace Galmeza
{
    /// <summary>
    /// One card as the server sends it: the player's row (uid 0 when the card is not owned) with
    /// its master records.
    /// </summary>
    [Serializable]
    public class UserCardDto
    {
        public TUserCard tUserCard;
        public MCard mCard;
        public MCharacter mCharacter;
        public MGalmeza mGalmeza;
    }
}
