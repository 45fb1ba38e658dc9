using System;
using System.Reflection;

namespace Ralsaza.RegistreraConfig
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the Id of the value's [Enum] attribute, or null when the value has none.
        /// </summary>
        public static string GetId(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<EnumAttribute>()?.Id;
        }
    }
}
