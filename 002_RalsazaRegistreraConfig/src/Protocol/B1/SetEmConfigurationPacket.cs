/*
 * Version B1 packet that sends one EM configuration byte through the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class SetEmConfigurationPacket : Ralsaza.RegistreraConfig.Protocol.Base.SetEmConfigurationPacket
    {
        public SetEmConfigurationPacket(byte configuration) : base(configuration)
        {
        }
    }
}
