/*
 * Version A6 line-ending packet that passes the mode to the shared base.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class SetLineEndingModePacket : Base.SetLineEndingModePacket
    {
        public SetLineEndingModePacket(byte mode) : base(mode)
        {
        }
    }
}
