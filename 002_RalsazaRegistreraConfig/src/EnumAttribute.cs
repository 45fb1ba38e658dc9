using System;

namespace Ralsaza.RegistreraConfig
{
    /// <summary>
    /// Gives an enum type, or one of its values, the short string Id that the configurators and
    /// panels use to find it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field)]
    public sealed class EnumAttribute : Attribute
    {
        public string Id { get; set; }
    }
}
