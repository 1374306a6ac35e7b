namespace Galmeza
{
    /// <summary>
    /// SE cue sheets; the label is the sheet's name.
    /// </summary>
    public enum SeCueSheet
    {
        [Label("")]
        None,
        [Label("CommonSeCueSheet")]
        Common
    }
}
