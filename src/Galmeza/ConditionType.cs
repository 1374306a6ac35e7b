/*
 * Four condition values, Sunny through Snow, numbered zero to three.
 */
namespace Galmeza
{
    public enum ConditionType
    {
        Sunny,
        Cloud,
        Rain,
        Snow
    }
}
