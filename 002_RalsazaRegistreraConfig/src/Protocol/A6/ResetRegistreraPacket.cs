/*
 * Version A6 name for the shared reset packet, adding nothing to it.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class ResetRegistreraPacket : Ralsaza.RegistreraConfig.Protocol.Base.ResetRegistreraPacket
    {
    }
}
