/*
 * Sends the requested radio configuration byte at payload position 0 and zeros elsewhere. GetByte
 * reads it through RequestedConfiguration, which returns the value fixed at construction.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class SetRadioConfigurationPacket : PacketBase
    {
        private readonly byte _requestedConfiguration;

        public SetRadioConfigurationPacket(byte requestedConfiguration)
        {
            _requestedConfiguration = requestedConfiguration;
        }

        public byte RequestedConfiguration => _requestedConfiguration;

        public override byte Type => (byte)ReportType.SetRfCfg;

        protected override byte GetByte(int position)
        {
            if (position == 0)
            {
                return RequestedConfiguration;
            }

            return 0;
        }
    }
}
