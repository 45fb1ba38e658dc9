/*
 * One-based here (First is 0x01), unlike MifareConfigurationNumber, where First is 0x00.
 */
namespace Ralsaza.RegistreraConfig.Protocol
{
    public enum ConfigNumber : byte
    {
        First = 0x01,
        Second = 0x02,
        Third = 0x03,
        Forth = 0x04
    }
}
