namespace Galmeza
{
	/// <summary>
	/// Gacha explanation dialog held by the gacha scene.
	/// </summary>
	public class GashaExplanationDialogUi : BaseDialogUi
	{
	}
}
