/*
 * A3 info response that hands the received bytes straight to the base constructor.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class ReadInfoResponsePacket : Base.ReadInfoResponsePacket
    {

        public ReadInfoResponsePacket(byte[] data)
            : base(data)
        {

        }
    }
}
