/*
 * Marks a class with a group name string, read back through GroupName; the attribute can be placed
 * only on classes.
 */
namespace Ralsaza.Common.Setup.Attributes
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public class WixGroupAttribute : Attribute
    {
        public WixGroupAttribute(string groupName)
        {
            this.GroupName = groupName;
        }

        public string GroupName { get; }
    }
}
