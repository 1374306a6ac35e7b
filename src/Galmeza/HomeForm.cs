using System;
using System.Collections.Generic;

namespace Galmeza
{
    /// <summary>
    /// Answer of the home banner request, in display order.
    /// </summary>
    [Serializable]
    public class HomeForm
    {
        public List<HomeBannerDto> listHomeBannerDto;
    }
}
