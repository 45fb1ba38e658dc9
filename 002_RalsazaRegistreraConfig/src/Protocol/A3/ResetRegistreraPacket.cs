/*
 * A3 reset packet that takes all its behaviour from its base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class ResetRegistreraPacket : Base.ResetRegistreraPacket
    {
    }
}
