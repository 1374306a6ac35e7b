using System;

namespace Galmeza
{
    /// <summary>
    /// One home banner: its image (a homebanner asset) and the link its tap passes to
    /// SceneChangeManager.jump (an external constant key, or "Scene?Prop=1").
    /// </summary>
    [Serializable]
    public class HomeBannerDto
    {
        public int bannerId;
        public string imgFile;
        public string link;
    }
}
