/*
 * Version B1 line-ending packet that passes the mode to the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class SetLineEndingModePacket : Base.SetLineEndingModePacket
    {
        public SetLineEndingModePacket(byte mode) : base(mode)
        {
        }
    }
}
