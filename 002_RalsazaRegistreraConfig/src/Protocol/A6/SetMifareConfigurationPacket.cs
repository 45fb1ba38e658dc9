/*
 * Version A6 packet that sends one Mifare configuration byte through the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class SetMifareConfigurationPacket : Ralsaza.RegistreraConfig.Protocol.Base.SetMifareConfigurationPacket
    {
        public SetMifareConfigurationPacket(byte configuration) : base(configuration)
        {
        }
    }
}
