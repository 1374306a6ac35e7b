/*
 * Equip kinds Weapon, Head, Body, Leg and Item, valued zero to four.
 */
namespace Galmeza
{
    public enum DefineEquipType
    {
        Weapon,
        Head,
        Body,
        Leg,
        Item
    }
}
