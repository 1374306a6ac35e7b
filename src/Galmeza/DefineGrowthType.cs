/*
 * Three growth kinds, Fast, Normal and Slow, valued zero to two.
 */
namespace Galmeza
{
    public enum DefineGrowthType
    {
        Fast,
        Normal,
        Slow
    }
}
