/*
 * Builds the B1 set-mode packet whose payload carries the requested function mode at position 0,
 * with every other position reading as 0.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class SetFunctionModePacket : PacketBase
    {
        private readonly byte _mode;

        public SetFunctionModePacket(byte mode)
        {
            _mode = mode;
        }

        public override byte Type => (byte)ReportType.SetMode;

        protected override byte GetByte(int position)
        {
            if (position == 0)
            {
                return _mode;
            }

            return 0;
        }
    }
}
