/*
 * Version B1 packet that sends one Mifare configuration byte through the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class SetMifareConfigurationPacket : Ralsaza.RegistreraConfig.Protocol.Base.SetMifareConfigurationPacket
    {
        public SetMifareConfigurationPacket(byte configuration) : base(configuration)
        {
        }
    }
}
