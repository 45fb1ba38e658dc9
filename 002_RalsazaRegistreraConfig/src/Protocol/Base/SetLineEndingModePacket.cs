/*
 * Sends the line-ending mode byte at payload position 0 and zeros at every other position; the
 * mode cannot change after construction.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class SetLineEndingModePacket : PacketBase
    {
        private readonly byte _mode;

        public SetLineEndingModePacket(byte mode)
        {
            _mode = mode;
        }

        public override byte Type => (byte)ReportType.SetLineEnd;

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
