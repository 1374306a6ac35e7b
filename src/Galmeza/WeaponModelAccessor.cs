namespace Galmeza
{
	/// <summary>The root component of a weapon's model prefab, which a scene animation places.</summary>
	public class WeaponModelAccessor : CustomMonoBehaviour
	{
	}
}
