/*
 * Packet of type Set2Default whose payload is zero at every position.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class ResetRegistreraPacket : PacketBase
    {
        public override byte Type => (byte)ReportType.Set2Default;

        protected override byte GetByte(int position)
        {
            return 0;
        }
    }
}
