/*
 * Same four function modes as A6, with implicit bytes 0x00 to 0x03 and no type-level Enum
 * attribute.
 */
namespace Ralsaza.RegistreraConfig.Version.B1
{

    public enum RegistreraFunctionMode : byte
    {
        [Enum(Id = "STD")]
        NotInUse = 0x00,
		[Enum(Id = "CMB")]
        CombiMode1,
		[Enum(Id = "CEM")]
        CopyEm,
		[Enum(Id = "CMF")]
        CopyMifare
    }
}
