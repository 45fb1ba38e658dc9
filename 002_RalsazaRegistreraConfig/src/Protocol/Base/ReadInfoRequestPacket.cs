/*
 * Requests the reader's info with a payload that is zero at every position.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class ReadInfoRequestPacket : PacketBase
    {
        public override byte Type => (byte)ReportType.ReadInfo;

        protected override byte GetByte(int position)
        {
            return 0;
        }
    }
}
