using System;

namespace Ralsaza.RegistreraConfig.Protocol
{
    /// <summary>
    /// A six byte Mifare key. A byte the user has not entered yet is null.
    /// </summary>
    public class Key
    {
        public const int KeyLength = 6;

        public Key()
        {
            ByteArray = new byte?[KeyLength];
        }

        public Key(byte b0, byte b1, byte b2, byte b3, byte b4, byte b5)
        {
            ByteArray = new byte?[] { b0, b1, b2, b3, b4, b5 };
        }

        public Key(byte[] bytes)
        {
            ByteArray = Array.ConvertAll(bytes, b => (byte?)b);
        }

        public Key(byte?[] bytes)
        {
            ByteArray = bytes;
        }

        public byte?[] ByteArray { get; }

        /// <summary>
        /// A key is valid when all six bytes have a value.
        /// </summary>
        public bool IsValid
        {
            get { return ByteArray != null && ByteArray.Length == KeyLength && Array.TrueForAll(ByteArray, b => b.HasValue); }
        }
    }
}
