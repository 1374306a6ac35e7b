/*
 * Names animator states. Values run from zero in declared order, so inserting a member shifts
 * every later value.
 */
namespace Galmeza
{
    public enum AnimatorHash
    {
        Idle,
        Run,
        Jump,
        SkillApproach,
        SkillAction,
        Damage,
        Down,
        Dead,
        Nanori,
        GalmezaComboStart,
        GalmezaComboSingle,
        Event,
        Move,
        Stand,
        StandUp
    }
}
