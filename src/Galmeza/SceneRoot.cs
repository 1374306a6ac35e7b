using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Root object of a scene (named after the scene); SceneInitalizerObject holds the component
	/// that implements SceneInitializer.
	/// </summary>
	public class SceneRoot : MonoBehaviour
	{
		public GameObject SceneInitalizerObject;
	}
}
