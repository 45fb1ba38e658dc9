/*
 * Builds the A6 set-info packet that writes five settings in one payload.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class SetInfoPacket : PacketBase
    {
        private readonly byte _em;
        private readonly byte _mifare;
        private readonly byte _radio;
        private readonly byte _lineBreak;
        private readonly byte _functionMode;

        public SetInfoPacket(
            byte em, 
            byte mifare, 
            byte radio, 
            byte lineBreak,
            byte functionMode)
        {
            _em = em;
            _mifare = mifare;
            _radio = radio;
            _lineBreak = lineBreak;
            _functionMode = functionMode;
        }

        public override byte Type => (byte)ReportType.SetInfo;


        /// <summary>
        /// Positions 0 to 4 hold EM, Mifare, radio, line break and function mode. This is the same
        /// order in which the A6 info response reports them at bytes 1 to 5, after its firmware
        /// byte. Later positions read as 0.
        /// </summary>
        protected override byte GetByte(int position)
        {
            switch (position)
            {
                case 0:
                    return _em;

                case 1:
                    return _mifare;

                case 2:
                    return _radio;

                case 3:
                    return _lineBreak;

                case 4:
                    return _functionMode;

                default:
                        return 0;
            }
        }

    }
}
