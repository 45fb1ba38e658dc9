/*
 * Version A6 name for the shared Configuration2Card type, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class Configuration2Card : Ralsaza.RegistreraConfig.Protocol.Base.Configuration2Card
    {
    }
}
