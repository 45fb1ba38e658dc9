/*
 * Keeps A3's First to Third at 0x00 to 0x02 and NotInUse at 0xFF, and adds Copy at 0x03.
 */
namespace Ralsaza.RegistreraConfig.Version.A6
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
        Third = 0x02,
		[Enum(Id = "CPY")]
        Copy = 0x03
    }
}
