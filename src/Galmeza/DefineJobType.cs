/*
 * Three job kinds, two sword styles and Gun, valued zero to two.
 */
namespace Galmeza
{
    public enum DefineJobType
    {
        SingleHandedSword,
        TwoHandedSword,
        Gun
    }
}
