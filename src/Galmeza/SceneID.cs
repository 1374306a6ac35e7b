/*
 * SceneManager turns each value into its label through LabelAttribute.GetLabel. It loads the scene
 * of that name and looks for a root object of the same name that holds a SceneRoot. A label must
 * therefore match both the scene's name and its root object's name, or the load or the root lookup
 * finds nothing.
 */
namespace Galmeza
{
    /// <summary>
    /// Scenes; the label is the scene's name (the name its builder is registered under and its root object's name).
    /// </summary>
    public enum SceneID
    {
        /// <summary>
        /// None has an empty label, so it names no scene that can be loaded.
        /// </summary>
        [Label("")]
        None,
        [Label("Debug")]
        Debug,
        [Label("TermsOfService")]
        TermsOfService,
        [Label("Title")]
        Title,
        [Label("Load")]
        Load,
        [Label("Home")]
        Home,
        [Label("Information")]
        Information,
        [Label("Gasha")]
        Gasha,
        [Label("Shop")]
        Shop,
        [Label("CardListSelect")]
        CardListSelect,
        [Label("MyCardGalmezaSelect")]
        MyCardGalmezaSelect,
        [Label("DeckBrowse")]
        DeckBrowse,
        [Label("LegendiaCheck")]
        LegendiaCheck,
        [Label("MyCollection")]
        MyCollection,
        [Label("Present")]
        Present,
        [Label("Quiz")]
        Quiz,
        [Label("Mission")]
        Mission,
        [Label("Friend")]
        Friend,
        [Label("WarsTop")]
        WarsTop,
        [Label("CutSceneEvent")]
        CutSceneEvent,
        [Label("Battle")]
        Battle,
        [Label("LayerTest")]
        LayerTest
    }
}
