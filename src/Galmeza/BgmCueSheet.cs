/*
 * Names music cue sheets by Label string, and None carries an empty label.
 */
namespace Galmeza
{
    public enum BgmCueSheet
    {
        [Label("")]
        None,
        [Label("StartupBgmCueSheet")]
        Startup,
        [Label("TutorialBgmCueSheet")]
        Tutorial,
        [Label("BgmCueSheet")]
        Bgm
    }
}
