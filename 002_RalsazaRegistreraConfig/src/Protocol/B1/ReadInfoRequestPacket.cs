/*
 * Version B1 name for the shared read-info request, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class ReadInfoRequestPacket : Ralsaza.RegistreraConfig.Protocol.Base.ReadInfoRequestPacket
    {
    }
}
