/*
 * Builds an A3 read request for one MIFARE slot by passing the slot number to the base request as
 * a byte.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class ReadMifareConfigurationRequestPacket : Base.ReadMifareConfigurationRequestPacket
    {

        public ReadMifareConfigurationRequestPacket(MifareConfigurationNumber configuration) : base((byte)configuration)
        {
        }
    }
}
