using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// A legendia's face shown as a model. A face not loaded yet is loaded while the model is shown.
	/// </summary>
	public class LegendiaModel : CustomMonoBehaviour
	{
		[SerializeField]
		private Image faceImage;

		private string path;

		public void SetLegendia( MLegendia lgd )
		{
			path = LegendiaSpritManager.GetTextureAssetPath( lgd.lgdId );
			Show();
		}

		void OnEnable()
		{
			Show();
		}

		void Show()
		{
			if ( path == null )
			{
				return;
			}
			faceImage.sprite = ResourceManager.GetAsset<Sprite>( path );
			if ( faceImage.sprite == null && gameObject.activeInHierarchy )
			{
				StartCoroutine( ResourceManager.LoadAssets( new[] { path }, Show ) );
			}
		}
	}
}
