/*
 * Version A6 name for the shared character encoder, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class StringEncoder : Ralsaza.RegistreraConfig.Protocol.Base.StringEncoder
    {
    }
}
