/*
 * Marks a property with a boolean flag, read back through UseSuffix; the attribute can be placed
 * only on properties.
 */
namespace Ralsaza.Common.Setup.Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class WixSuffixAttribute : Attribute
    {
        public WixSuffixAttribute(bool useSuffix)
        {
            this.UseSuffix = useSuffix;
        }

        public bool UseSuffix { get; }
    }
}
