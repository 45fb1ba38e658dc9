/*
 * A3 packet that passes the chosen LineEndingMode to the base as a byte.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class SetLineEndingModePacket : Base.SetLineEndingModePacket
    {
        public SetLineEndingModePacket(LineEndingMode mode)
            : base((byte) mode)
        {
        }
    }
}
