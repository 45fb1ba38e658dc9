/*
 * A3 string encoder, identical to the base encoder it derives from.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class StringEncoder : Base.StringEncoder
    {
    }
}
