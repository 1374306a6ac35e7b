/*
 * Reward kinds Coin, Diamond, Item and Weapon, valued zero to three.
 */
namespace Galmeza
{
    public enum DefineRewardType
    {
        Coin,
        Diamond,
        Item,
        Weapon
    }
}
