/*
 * Marks enum fields with an HTTP verb. GetMethod reads the verb back by reflection, through the
 * field named after the value, and answers Get when that field or its attribute is missing.
 */
using System;
using System.Reflection;

namespace Galmeza
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RequestMethodAttribute : Attribute
    {
        public RequestMethod Method { get; private set; }

        public RequestMethodAttribute(RequestMethod method)
        {
            Method = method;
        }

        public static RequestMethod GetMethod(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            RequestMethodAttribute attr = field == null ? null : field.GetCustomAttribute<RequestMethodAttribute>();
            return attr != null ? attr.Method : RequestMethod.Get;
        }
    }
}
