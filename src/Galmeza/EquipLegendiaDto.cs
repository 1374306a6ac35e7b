/*
 * Request for the legendia-equip API, naming legendia ids to equip and remove.
 */
namespace Galmeza
{
    public class EquipLegendiaDto : BaseRequestDto
    {
        public override ApiID ApiId { get { return ApiID.LegendiaEquip; } }
        public int equipLgdId;
        public int removeLgdId;
    }
}
