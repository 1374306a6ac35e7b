/*
 * Delegate that builds an object from any number of arguments passed as an array.
 */
namespace Newtonsoft.Json.Serialization
{
    public delegate object ObjectConstructor<T>(params object[] args);
}
