using System;

namespace Galmeza
{
	/// <summary>
	/// One notice (t_information). category is an InformationData.Category number; messageFlag 1
	/// means message is a page URL for the web view, otherwise the body text.
	/// </summary>
	[Serializable]
	public class TInformation
	{
		public int id;
		public int category;
		public string title;
		public string message;
		public int messageFlag;
		public string startTime;
	}
}
