/*
 * Adds nothing to BaseDialogUi; its behaviour is inherited from there.
 */
namespace Galmeza
{
	public class GashaExplanationDialogUi : BaseDialogUi
	{
	}
}
