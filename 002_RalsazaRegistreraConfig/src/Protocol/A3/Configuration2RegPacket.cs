/*
 * Packs one A3 MIFARE configuration into outgoing payload bytes, one byte per GetByte call. The
 * layout is fixed and fills positions 0 to 47: slot number, configuration type, six key bytes, key
 * type, sector, block, output length, card type, flags, application code, function cluster, six
 * MAD key bytes, four block descriptors and a ten-byte name. Each field sits one position above
 * where ReadMifareConfigurationResponsePacket reads it back, which has no slot-number byte first.
 */
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class Configuration2RegPacket : Base.Configuration2RegPacket
    {
        /// <summary>
        /// Name bytes fill positions 38 to 47. Subtracting this value gives the name index, so
        /// position 41 asks the encoder for index 3.
        /// </summary>
        private const int NAME_START_BYTE = 38;

        public Configuration2RegPacket(MifareConfigurationNumber number, MifareConfiguration configuration)
            : base((byte) number, configuration)
        {
        }

        /// <summary>
        /// Returns 0 for any position outside 0 to 47, so a caller asking for a longer payload gets
        /// zero padding after the name.
        /// </summary>
        protected override byte GetByte(int position)
        {
            switch (position)
            {
                case 0:
                    return (byte)ConfigNumber;
                case 1:
                    return (byte) CType;
                case 2:
                    // Positions 2 to 7 read Key.ByteArray entries 0 to 5, so the key must hold at
                    // least six entries or this throws.
                    return Key.ByteArray[0].Value;
                case 3:
                    return Key.ByteArray[1].Value;
                case 4:
                    return Key.ByteArray[2].Value;
                case 5:
                    return Key.ByteArray[3].Value;
                case 6:
                    return Key.ByteArray[4].Value;
                case 7:
                    return Key.ByteArray[5].Value;
                case 8:
                    return (byte) KeyType;
                case 9:
                    return Sector;
                case 10:
                    return Block;
                case 11:
                    return OutputLength;
                case 12:
                    return CardType;
                case 13:
                    // Flags go out as _flags cast to one byte. The read side decodes its
                    // HexadecimalOutput and ReversedOrder bits from the matching byte.
                    return (byte)_flags;
                case 14:
                    return ApplicationCode;
                case 15:
                    return FunctionCluster;
                case 16:
                    return MadKey.ByteArray[0].Value;
                case 17:
                    return MadKey.ByteArray[1].Value;
                case 18:
                    return MadKey.ByteArray[2].Value;
                case 19:
                    return MadKey.ByteArray[3].Value;
                case 20:
                    return MadKey.ByteArray[4].Value;
                case 21:
                    return MadKey.ByteArray[5].Value;
                case 22:
                    // Each descriptor takes four bytes in the order Start, End, Length, Format:
                    // Block1 at 22, Block2 at 26, Block3 at 30 and Block4 at 34.
                    return Block1.Start;
                case 23:
                    return Block1.End;
                case 24:
                    return Block1.Length;
                case 25:
                    return (byte) Block1.Format;
                case 26:
                    return Block2.Start;
                case 27:
                    return Block2.End;
                case 28:
                    return Block2.Length;
                case 29:
                    return (byte) Block2.Format;
                case 30:
                    return Block3.Start;
                case 31:
                    return Block3.End;
                case 32:
                    return Block3.Length;
                case 33:
                    return (byte) Block3.Format;
                case 34:
                    return Block4.Start;
                case 35:
                    return Block4.End;
                case 36:
                    return Block4.Length;
                case 37:
                    return (byte) Block4.Format;
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                    return encoder.GetByteAtPos(_name, position - NAME_START_BYTE);
                default:
                    return 0;
            }
        }
    }
}
