/*
 * Request body with no fields of its own, sent under ApiID.CardList.
 */
namespace Galmeza
{
    public class ShowCardDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.CardList; } }
    }
}
