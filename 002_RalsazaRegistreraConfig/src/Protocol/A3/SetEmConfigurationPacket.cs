/*
 * A3 EM packet that passes the chosen EmConfiguration to the base as a byte.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class SetEmConfigurationPacket : Base.SetEmConfigurationPacket
    {
        public SetEmConfigurationPacket(EmConfiguration configuration) : base((byte)configuration)
        {
        }
    }
}
