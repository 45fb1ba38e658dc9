/*
 * Version B1 packet that passes the requested radio configuration byte unchanged to the shared
 * base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class SetRadioConfigurationPacket :
        Ralsaza.RegistreraConfig.Protocol.Base.SetRadioConfigurationPacket
    {
        public SetRadioConfigurationPacket(byte requestedConfiguration) :
            base(requestedConfiguration)
        {
        }
    }
}
