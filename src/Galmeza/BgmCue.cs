/*
 * Pairs music cues with Label strings, and None carries an empty label.
 */
namespace Galmeza
{
    public enum BgmCue
    {
        [Label("")]
        None,
        [Label("BGM_02_48")]
        Title,
        [Label("JIN_13_48")]
        BattleWin,
        [Label("JIN_11_48")]
        BattleLose
    }
}
