/*
 * A3 packet that selects a MIFARE slot by passing its number to the base as a byte.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class SetMifareConfigurationPacket : Base.SetMifareConfigurationPacket
    {

        public SetMifareConfigurationPacket(MifareConfigurationNumber configuration)
            : base ((byte)configuration)        
        {

        }
    }
}
