using System;
using System.Collections.Generic;

namespace Galmeza
{
	/// <summary>
	/// Answer of the notices request, newest first.
	/// </summary>
	[Serializable]
	public class InformationForm
	{
		public List<TInformation> listTInformation;
	}
}
