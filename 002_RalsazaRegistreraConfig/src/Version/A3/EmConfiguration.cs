namespace Ralsaza.RegistreraConfig.Version.A3
{
    /// <summary>
    /// The Enum Id strings are short codes for each value. NotInUse is 0xFF, so the numbering
    /// starts at 0 with Ralsaza.
    /// </summary>
    [Enum(Id = "Em")]
    public enum EmConfiguration : byte
    {
        [Enum(Id = "NOT")]
        NotInUse = 0xff,

        [Enum(Id = "APT")]
        Ralsaza = 0x00,

        [Enum(Id = "B08")]
        Bewator8 = 0x01,

        [Enum(Id = "B13")]
        Bewator13 = 0x02,

        [Enum(Id = "B16")]
        Bewator16 = 0x03,

        [Enum(Id = "RCO")]
        Rco = 0x04,

        [Enum(Id = "ASA")]
        Assa = 0x05,

        [Enum(Id = "HEX")]
        Hexadecimalt = 0x06
    }
}
