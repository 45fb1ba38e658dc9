/*
 * Version B1 name for the shared reset packet, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class ResetRegistreraPacket : Ralsaza.RegistreraConfig.Protocol.Base.ResetRegistreraPacket
    {
    }
}
