/*
 * Byte codes 0x00 to 0x03 for the four configuration kinds.
 */
namespace Ralsaza.RegistreraConfig.Protocol
{
    public enum ConfigType : byte
    {
        UId = 0x00,
        Sector = 0x01,
        Mad = 0x02,
        DOORMANDF = 0x03
    }
}
