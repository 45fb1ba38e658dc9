/*
 * A3 info request that takes all its behaviour from the base request.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class ReadInfoRequestPacket : Base.ReadInfoRequestPacket
    {
    }
}
