namespace Galmeza
{
	/// <summary>
	/// Pool object of the gacha scene's card icons (the scene holds it; the line-up cells live under ItemControllerLimited).
	/// </summary>
	public class CardIconPool : CustomMonoBehaviour
	{
	}
}
