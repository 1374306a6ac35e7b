using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// A squad's emblem behind a name, in the given colour.
	/// </summary>
	public class EmblemModel : CustomMonoBehaviour
	{
		[SerializeField]
		private Image emblemImage;

		public void SetEmblem( Character.Color color, int sid )
		{
			emblemImage.sprite = ResourceManager.GetAsset<Sprite>( GalmezaLogoManager.GetGalmezaEmblemAssetPath( sid ) );
			emblemImage.color = color == Character.Color.RED ? new Color( 1f, 0f, 0f, 1f ) : Color.white;
		}
	}
}
