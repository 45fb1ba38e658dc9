/*
 * Key selector as a byte: 0x00 for KeyA, 0x01 for KeyB.
 */
namespace Ralsaza.RegistreraConfig.Protocol
{
    public enum KeyType : byte
    {
        KeyA = 0x00,
        KeyB = 0x01
    }
}
