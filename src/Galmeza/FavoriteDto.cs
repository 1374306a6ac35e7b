/*
 * Request for the card favourite API, carrying a card id cid and its favoriteFlag.
 */
namespace Galmeza
{
    public class FavoriteDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.CardFavorite; } }
        public int cid;
        public int favoriteFlag;
    }
}
