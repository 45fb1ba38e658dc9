/*
 * B1 inserts Forth at 0x03, which pushes Copy to 0x04, so Copy's byte differs from its A6 value of
 * 0x03.
 */
namespace Ralsaza.RegistreraConfig.Version.B1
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

		[Enum(Id = "FOR")]
        Forth = 0x03,
		[Enum(Id = "CPY")]
        Copy = 0x04
    }
}
