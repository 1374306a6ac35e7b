namespace Galmeza
{
	/// <summary>The root component of a unit's model prefab, which a scene animation places.</summary>
	public class UnitModelAccessor : CustomMonoBehaviour
	{
	}
}
