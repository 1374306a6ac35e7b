/*
 * Runs the information screen as a scene. Initialize waits for InformationUi.Load to fetch and
 * build the list, then loads the common sound effects. OnStart opens the dialog, lets the back key
 * act and subscribes to the UI's finish event. Back key presses and the close button both go
 * through InformationUi.OnClickClose, which either closes an open notice or raises OnFinishEvent;
 * that handler closes the dialog and changes scene.
 */
using System.Collections;
using UnityEngine;

namespace Galmeza
{
	public class InformationManager : SingletonMonoBehaviour<InformationManager>, SceneInitializer
	{

		[SerializeField]
		private InformationUi informationUi;

		[SerializeField]
		private BaseDialogUi informationDialog;

		private bool backKeyStart;

		private bool isPushBackKey;

		IEnumerator SceneInitializer.Initialize()
		{
			backKeyStart = false;
			// The dialog closed on the last visit stays inactive in the kept scene, and InformationUi
			// can start the asked notice only while it is active.
			informationDialog.gameObject.SetActive( true );
			yield return StartCoroutine( informationUi.Load() );

			AtomSoundManager.LoadSe( SeCueSheet.Common, true );
			yield break;
		}

		IEnumerator SceneInitializer.OnStart()
		{
			//ボタン押下を許可
			backKeyStart = true;

			// The scroll reset waits until the dialog has finished opening, and a value of 1 puts
			// the list at its top.
			informationDialog.OnDialogOpenComplateEvent = () =>
			{
				informationUi.ScrollInit();
			};
			informationDialog.OpenDialog();
			informationUi.gameObject.SetActive( true );
			informationUi.OnFinishEvent += this.ShowFinishInformation;

			PlayerManager.IsFirstInformation = true;
			yield break;
		}

		void ShowFinishInformation()
		{
			informationDialog.CloseDialog();
			SceneChangeManager.SceneChange( SceneID.Information, SceneChangeManager.InformationReturnPage );
		}

		private void Update()
		{
			BackKeyInput();
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private void BackKeyInput()
		{
			if ( false == backKeyStart )
			{
				return;
			}

			//Dialog 表示中は実行しない
			if ( true == SystemDialog.IsOpen )
			{
				return;
			}

			//Andoroid 用に戻るを実装
			if ( Input.GetKey( KeyCode.Escape ) )
			{
				// GetKey reads true on every frame the key is held, so this latch makes one press
				// trigger one close; releasing the key resets it.
				if ( false == isPushBackKey )
				{
					informationUi.OnClickClose();
					isPushBackKey = true;
				}
			}
			else
			{
				isPushBackKey = false;
			}
		}




		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}
	}
}
