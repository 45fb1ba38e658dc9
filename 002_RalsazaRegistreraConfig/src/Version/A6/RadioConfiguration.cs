/*
 * Radio bytes: NotInUse is 0xFF, InUse is 0x00.
 */
namespace Ralsaza.RegistreraConfig.Version.A6
{
    [Enum(Id = "Radio")]
    public enum RadioConfiguration : byte
    {
        [Enum(Id = "NOT")]
        NotInUse = 0xff,

        [Enum(Id = "USE")]
        InUse = 0x00
    }
}
