using System.Collections;
using UnityEngine;

namespace Galmeza
{
	/// <summary>
	/// Grows the window from a smaller scale to its full size when the scene starts.
	/// </summary>
	public class WindowTweenUi : MonoBehaviour
	{
		[SerializeField] private float startScale = 0.8f;
		[SerializeField] private float duration = 0.2f;

		public void WindowTween()
		{
			StartCoroutine(Tween());
		}

		private IEnumerator Tween()
		{
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				float scale = startScale + (1f - startScale) * time / duration;
				transform.localScale = new Vector3(scale, scale, 1f);
				yield return null;
			}
			transform.localScale = Vector3.one;
		}
	}
}
