/*
 * B1 EM codes match A6 value for value: NotInUse is 0xFF, Ralsaza is 0x00 and FullIdDec is 0x01,
 * through FullIdHex at 0x07, each with a three-letter Id.
 */
namespace Ralsaza.RegistreraConfig.Version.B1
{
    [Enum(Id = "Em")]
    public enum EmConfiguration : byte
    {
        [Enum(Id = "NOT")]
        NotInUse = 0xff,

        [Enum(Id = "APT")]
        Ralsaza = 0x00,

		[Enum(Id = "DEC")]
        FullIdDec = 0x01,


        [Enum(Id = "B08")]
        Bewator8 = 0x02,

        [Enum(Id = "B13")]
        Bewator13 = 0x03,

        [Enum(Id = "B16")]
        Bewator16 = 0x04,

        [Enum(Id = "RCO")]
        Rco = 0x05,

        [Enum(Id = "ASA")]
        Assa = 0x06,

		[Enum(Id = "HEX")]
        FullIdHex = 0x07
    }
}
