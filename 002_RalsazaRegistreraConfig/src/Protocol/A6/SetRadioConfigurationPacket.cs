/*
 * Version A6 packet that passes the requested radio configuration byte unchanged to the shared
 * base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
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
