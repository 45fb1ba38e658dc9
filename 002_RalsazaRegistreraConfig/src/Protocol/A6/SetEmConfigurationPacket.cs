/*
 * Version A6 packet that sends one EM configuration byte through the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class SetEmConfigurationPacket : Ralsaza.RegistreraConfig.Protocol.Base.SetEmConfigurationPacket
    {
        public SetEmConfigurationPacket(byte configuration) : base(configuration)
        {
        }
    }
}
