namespace Galmeza
{
    /// <summary>
    /// Request for the banners shown on home now.
    /// </summary>
    public class ShowHomeBannerDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.HomeBanner; } }
    }
}
