/*
 * Version B1 name for the shared character encoder, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class StringEncoder : Ralsaza.RegistreraConfig.Protocol.Base.StringEncoder
    {
    }
}
