/*
 * Parses a B1 info response: the base reads bytes 0 to 4, and this class adds the function mode
 * from byte 5.
 */
using Ralsaza.RegistreraConfig.Version.B1;

namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class ReadInfoResponsePacket : Base.ReadInfoResponsePacket
    {
        public ReadInfoResponsePacket(byte[] data) : base(data)
        {
            RegistreraFunctionMode = (RegistreraFunctionMode)data[registreraFunctionModeByte];
        }

        /// <summary>
        /// The base length check calls this override, so B1 responses need at least six bytes.
        /// </summary>
        public override int MinPacketSize => 6;

        public RegistreraFunctionMode RegistreraFunctionMode { get; }

        private const int registreraFunctionModeByte = 5;
    }
}
