/*
 * A3 packet that passes the requested RadioConfiguration to the base as one byte.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class SetRadioConfigurationPacket : Base.SetRadioConfigurationPacket
    {
        public SetRadioConfigurationPacket(RadioConfiguration requestedConfiguration) : base((byte) requestedConfiguration)
        {
        }
    }
}
