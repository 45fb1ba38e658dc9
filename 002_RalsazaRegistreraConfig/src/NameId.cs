using System;

namespace Ralsaza.RegistreraConfig
{
    /// <summary>
    /// One selectable option: the name shown, the Id of its enum value, the byte sent to the
    /// device and the enum type it belongs to.
    /// </summary>
    public class NameId
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public byte ConfigValue { get; set; }
        public Type ConfigType { get; set; }
    }
}
