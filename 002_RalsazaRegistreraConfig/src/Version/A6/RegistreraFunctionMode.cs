/*
 * Function modes take implicit bytes 0x00 to 0x03; the type itself has no Enum attribute.
 */
namespace Ralsaza.RegistreraConfig.Version.A6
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
