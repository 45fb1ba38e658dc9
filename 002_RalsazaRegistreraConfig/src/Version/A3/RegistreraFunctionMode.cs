/*
 * Has one value, 0x00, and unlike its siblings the type carries no Enum attribute.
 */
namespace Ralsaza.RegistreraConfig.Version.A3
{
    public enum RegistreraFunctionMode :byte
    {
        [Enum(Id = "STD")]
        NotInUse = 0x00
    }
}
