/*
 * Sends one Mifare configuration byte at payload position 0 and zeros elsewhere. The value is
 * fixed at construction and readable through Configuration.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class SetMifareConfigurationPacket : PacketBase
    {
        private readonly byte _configuration;

        public SetMifareConfigurationPacket(byte configuration)
        {
            _configuration = configuration;
        }

        public byte Configuration => _configuration;

        public override byte Type => (byte)ReportType.SetMfCfg;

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
