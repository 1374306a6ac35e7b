using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galmeza
{
	/// <summary>
	/// One notice row of the news list (also the header of the detail view): title, date and the
	/// new mark. A tap on the row opens the notice through InformationUi.
	/// </summary>
	public class InformationData : MonoBehaviour
	{
		/// <summary>
		/// Values are the server's category numbers (TInformation.category); All is no category and
		/// matches every notice.
		/// </summary>
		public enum Category
		{
			All = 0,
			Event = 1,
			Gasha = 2,
			Other = 3,
		}

		[SerializeField]
		private Text titleText;

		[SerializeField]
		private Text dateText;

		[SerializeField]
		private GameObject newMark;

		[SerializeField]
		private InformationUi informationUi;

		public TInformation InfoData { get; private set; }

		/// <summary>A list row holds a Button on its own object; the detail header holds none.</summary>
		void Awake()
		{
			Button button = GetComponent<Button>();
			if ( button != null )
			{
				button.onClick.AddListener( () => informationUi.OnClickInformationDisp( this ) );
			}
		}

		public void Initialize( TInformation data )
		{
			InfoData = data;
			if ( GetComponent<Button>() != null )
			{
				// rows are told apart by the notice they show
				gameObject.name = "Information" + data.id;
			}
			titleText.text = data.title;
			DateTime date;
			dateText.text = DateTime.TryParse( data.startTime, out date ) ? date.ToString( "yyyy/MM/dd" ) : data.startTime;
			newMark.SetActive( !ServerData.Get<bool>( ReadKey( data.id ), false ) );
		}

		/// <summary>
		/// Marks the notice read (kept in the player's server data), so its new mark stays off.
		/// </summary>
		public void EraseNew()
		{
			newMark.SetActive( false );
			if ( InfoData != null && !ServerData.Get<bool>( ReadKey( InfoData.id ), false ) )
			{
				ServerData.RequestAddData( ReadKey( InfoData.id ), true, null );
			}
		}

		static string ReadKey( int id )
		{
			return "information_read_" + id;
		}
	}
}
