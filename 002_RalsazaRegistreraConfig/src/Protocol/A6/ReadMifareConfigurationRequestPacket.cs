/*
 * Version A6 request for reading one stored Mifare configuration, passing its byte to the shared
 * request.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class ReadMifareConfigurationRequestPacket :
        Ralsaza.RegistreraConfig.Protocol.Base.ReadMifareConfigurationRequestPacket
    {
        public ReadMifareConfigurationRequestPacket(byte configuration) : base(configuration)
        {
        }
    }
}
