namespace Galmeza
{
    /// <summary>
    /// SE cues of the common sheet; the label is the cue's name.
    /// </summary>
    public enum SeCue
    {
        [Label("")]
        None,
        [Label("button_touch")]
        button_touch,
        [Label("button_cancel")]
        button_cancel,
        [Label("button_fail")]
        button_fail,
        [Label("button_scroll")]
        button_scroll,
        [Label("card_touch")]
        card_touch,
        [Label("menu_wars")]
        menu_wars
    }
}
