/*
 * Reads and writes one member's value on a given target object.
 */
namespace Newtonsoft.Json.Serialization
{
    public interface IValueProvider
    {
        object GetValue(object target);
        void SetValue(object target, object value);
    }
}
