using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Base of the game's own components.
	/// </summary>
	public class CustomMonoBehaviour : MonoBehaviour
	{
	}
}
