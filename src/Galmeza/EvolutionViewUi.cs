namespace Galmeza
{
    /// <summary>
    /// The card list's evolution view (the scene holds it; nothing is shown in it).
    /// </summary>
    public class EvolutionViewUi : CustomMonoBehaviour
    {
    }
}
