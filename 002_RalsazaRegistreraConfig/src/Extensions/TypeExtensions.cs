using System;
using System.Reflection;

namespace Ralsaza.RegistreraConfig.Extensions
{
    public static class TypeExtensions
    {
        /// <summary>
        /// Reads a value from the type's attribute of the given kind; default when the type has none.
        /// </summary>
        public static TValue GetAttributeValue<TAttribute, TValue>(this Type type, Func<TAttribute, TValue> selector)
            where TAttribute : Attribute
        {
            var attribute = type.GetCustomAttribute<TAttribute>();
            return attribute == null ? default(TValue) : selector(attribute);
        }
    }
}
