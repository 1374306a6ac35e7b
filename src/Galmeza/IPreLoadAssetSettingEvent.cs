using System.Collections;

namespace Galmeza
{
	/// <summary>
	/// A screen part that loads its assets before the scene starts.
	/// </summary>
	public interface IPreLoadAssetSettingEvent
	{
		IEnumerator OnPreLoadAssetSetting();
	}
}
