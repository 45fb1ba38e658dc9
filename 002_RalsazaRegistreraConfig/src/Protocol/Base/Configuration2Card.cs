/*
 * Cfg2Card packet with an empty payload: every position yields 0, so the PacketBase checksum
 * simply equals the type value.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    class Configuration2Card : PacketBase
    {
        public override byte Type
        {
            get { return (byte)ReportType.Cfg2Card; }
        }

        protected override byte GetByte(int position)
        {
            return 0;
        }
    }
}
