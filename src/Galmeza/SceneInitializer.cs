using System.Collections;

namespace Galmeza
{
	/// <summary>
	/// A scene's entry: SceneChangeManager runs Initialize while the progress is shown and OnStart
	/// once it is gone.
	/// </summary>
	public interface SceneInitializer
	{
		IEnumerator Initialize();

		IEnumerator OnStart();
	}
}
