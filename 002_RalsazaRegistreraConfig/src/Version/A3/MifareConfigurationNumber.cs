/*
 * Zero-based A3 numbering, with First at 0x00 through Third at 0x02 and NotInUse at 0xFF.
 */
namespace Ralsaza.RegistreraConfig.Version.A3
{
    [Enum(Id = "Mifare")]
    public enum MifareConfigurationNumber : byte
    {
        [Enum(Id = "NOT")]
        NotInUse = 0xff,

        [Enum(Id = "FIR")]
        First = 0x00,

        [Enum(Id = "SEC")]
        Second = 0x01,

        [Enum(Id = "THI")]
        Third = 0x02
    }
}
