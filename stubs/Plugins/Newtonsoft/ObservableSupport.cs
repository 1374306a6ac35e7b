// Stand-in for the event argument types of Json.NET's Newtonsoft.Json.ObservableSupport, which the Newtonsoft.Json
// package does not ship and the delegates in src/Newtonsoft/Json/ObservableSupport name. Nothing raises those events.
namespace Newtonsoft.Json.ObservableSupport
{
	public class AddingNewEventArgs { }
	public class NotifyCollectionChangedEventArgs { }
	public class PropertyChangingEventArgs { }
}
