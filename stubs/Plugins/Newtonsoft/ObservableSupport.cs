// Stand-in for the event argument types of Json.NET's Newtonsoft.Json.ObservableSupport, which the Newtonsoft.Json
// package does not ship and the delegates in src/Newtonsoft/Json/ObservableSupport use.
using System.Collections;

namespace Newtonsoft.Json.ObservableSupport
{
	public class AddingNewEventArgs
	{
		public object NewObject { get; set; }
	}

	public class NotifyCollectionChangedEventArgs
	{
		public NotifyCollectionChangedAction Action { get; private set; }
		public IList NewItems { get; private set; }
		public IList OldItems { get; private set; }

		public NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, IList newItems = null, IList oldItems = null)
		{
			Action = action;
			NewItems = newItems;
			OldItems = oldItems;
		}
	}

	public class PropertyChangingEventArgs
	{
		public string PropertyName { get; private set; }

		public PropertyChangingEventArgs(string propertyName)
		{
			PropertyName = propertyName;
		}
	}
}
