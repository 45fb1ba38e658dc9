/*
 * Asks the reader for one stored Mifare configuration, identified by the byte at payload position
 * 0; every other position reads as 0.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class ReadMifareConfigurationRequestPacket : PacketBase
    {
        private readonly byte _configuration;

        public ReadMifareConfigurationRequestPacket(byte configuration)
        {
            _configuration = configuration;
        }

        public override byte Type => (byte)ReportType.ReadMfCfg;

        protected override byte GetByte(int position)
        {
            if (position == 0)
            {
                return _configuration;
            }

            return 0;
        }
    }
}
