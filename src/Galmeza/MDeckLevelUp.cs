/*
 * A master record type declared with no fields at all.
 */
namespace Galmeza
{
    public class MDeckLevelUp
    {
    }
}
