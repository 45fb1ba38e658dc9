/*
 * Version A6 name for the shared read-info request, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class ReadInfoRequestPacket : Ralsaza.RegistreraConfig.Protocol.Base.ReadInfoRequestPacket
    {
    }
}
