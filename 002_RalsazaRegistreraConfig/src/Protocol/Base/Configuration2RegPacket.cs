/*
 * Holds a Mifare configuration in the form sent to the reader and serializes it one byte per
 * position. The constructor copies the fields that match the configuration type, fixes the first
 * data block for UId and DOORMANDF, and rejects Sector or Mad configurations whose keys are not
 * valid. GetByte then lays the fields out at fixed positions, packing the flags into one byte and
 * encoding the name character by character through StringEncoder. The version-specific packets
 * override GetByte to extend this layout.
 */
using Ralsaza.RegistreraConfig;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Protocol.Base;
using Ralsaza.RegistreraConfig.Protocol.Exceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;

namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class Configuration2RegPacket : PacketBase
    {
        /// <summary>
        /// Bit field behind ReversedOrder and HexadecimalOutput, sent as a single byte at position
        /// 13.
        /// </summary>
        protected Options _flags;

        /// <summary>
        /// Payload position of the first name character; GetByte subtracts it to get the index into
        /// the name.
        /// </summary>
        protected const int NAME_START_BYTE = 39;
        
        protected readonly StringEncoder encoder = new StringEncoder();

        /// <summary>
        /// Defaults to six zero bytes, so configuration types that never set a key still send zeros
        /// at positions 2 to 7.
        /// </summary>
        public Key Key { get; set; } = new Key(0, 0, 0, 0, 0, 0);

        /// <summary>
        /// Likewise six zero bytes unless the type is Mad; sent at positions 16 to 21.
        /// </summary>
        public Key MadKey { get; set; } = new Key(0, 0, 0, 0, 0, 0);

        public DataBlock Block1 { get; set; } = new DataBlock();

        public DataBlock Block2 { get; set; } = new DataBlock();

        public DataBlock Block3 { get; set; } = new DataBlock();

        public DataBlock Block4 { get; set; } = new DataBlock();

        protected string _name = string.Empty;

        /// <summary>
        /// Name is passed through the uppercasing setter, so a null name throws there.
        /// HexadecimalOutput and ReversedOrder both write into the shared flag byte, and CardType
        /// is always 0.
        /// </summary>
        public Configuration2RegPacket(
            byte number,
            IMifareConfiguration configuration)
        {
            ConfigNumber = (ConfigNumber)number;
            CType = configuration.CType;
            Name = configuration.Name;
            OutputLength = configuration.OutputLength;
            CardType = 0;
            HexadecimalOutput = configuration.HexadecimalOutput;
            FullId = configuration.FullId;

            // UId and DOORMANDF fill Block1 with fixed values, start 0, end 7, length 16 and
            // HexLsb format, whatever the configuration holds.
            if (CType == ConfigType.UId)
            {
                ReversedOrder = configuration.ReversedOrder;
                Block1.Start = 0;
                Block1.End = 7;
                Block1.Length = 16;
                Block1.Format = BlockFormat.HexLsb;

            }
            if (CType == ConfigType.DOORMANDF)
            {
                ReversedOrder = configuration.ReversedOrder;
                Block1.Start = 0;
                Block1.End = 7;
                Block1.Length = 16;
                Block1.Format = BlockFormat.HexLsb;
            }

            // Sector and Mad must carry a valid key; otherwise NoValidKeyException is thrown
            // before any key or block is copied, and no packet is produced.
            if (CType == ConfigType.Sector || CType == ConfigType.Mad)
            {
                if (!configuration.Key.IsValid)
                {
                    throw new Protocol.Exceptions.NoValidKeyException(ErrorMessages.NoValidKey);
                }

                Key = configuration.Key;
                KeyType = configuration.KeyType;
                Block1 = configuration.Block1;
                Block2 = configuration.Block2;
                Block3 = configuration.Block3;
                Block4 = configuration.Block4;
            }

            if (CType == ConfigType.Sector)
            {
                Sector = configuration.Sector;
                Block = configuration.Block;
            }

            // Mad also needs a valid MAD key. It is checked after the application code, function
            // cluster and block are copied, and a failure throws NoValidKeyException with its own
            // message.
            if (CType == ConfigType.Mad)
            {
                ApplicationCode = configuration.ApplicationCode;
                FunctionCluster = configuration.FunctionCluster;
                Block = configuration.Block;

                if (!configuration.MadKey.IsValid)
                {
                    throw new Protocol.Exceptions.NoValidKeyException(ErrorMessages.NoValidMadKey);
                }

                MadKey = configuration.MadKey;
            }
        }

        public ConfigNumber ConfigNumber { get; set; }

        public ConfigType CType { get; set; }

        public KeyType KeyType { get; set; }

        public byte Sector { get; set; }

        public byte Block { get; set; }

        public byte OutputLength { get; set; }

        public byte FullId { get; set; }

        public byte CardType{ get; set; }

        public bool ReversedOrder
        {
            get => IsFlagSet(Options.ReversedOrder);
            set => SetFlagValue(Options.ReversedOrder, value);
        }

        public bool HexadecimalOutput
        {
            get => IsFlagSet(Options.HexadecimalOutput);
            set => SetFlagValue(Options.HexadecimalOutput, value);
        }

        /// <summary>
        /// Sets or clears one bit without touching the other; with both bits set, clearing
        /// HexadecimalOutput leaves ReversedOrder set.
        /// </summary>
        private void SetFlagValue(Options flag, bool value)
        {
            if(value)
            {
                _flags |= flag;
            }
            else
            {
                // The flag is inverted as a byte and ANDed in, so only that bit drops to zero.
                _flags = (Options)((byte)_flags & ~(byte)flag);
            }        
        }

        private bool IsFlagSet(Options flag)
        {
            return (_flags & flag) != 0;
        }

        public byte ApplicationCode { get; set; }

        public byte FunctionCluster { get; set; }

        public string Name
        {
            get => _name;
            // Stored in uppercase so that lowercase letters become encodable, since the encoder
            // accepts only A to Z, digits and space.
            set => _name = value.ToUpper();
        }

        /// <summary>
        /// Maps each zero-based position to one field. Position 0 is the number, 1 the type, 2 to 7
        /// the key, 8 the key type, 9 the sector and 10 the block. Then come 11 output length, 12
        /// card type, 13 flags, 14 application code, 15 function cluster and 16 to 21 the MAD key.
        /// Positions 22 to 37 hold the four blocks, 38 the full id and 39 to 48 the name; anything
        /// else is 0.
        /// </summary>
        protected override byte GetByte(int position)
        {
            switch (position)
            {
                case 0:
                    return (byte)ConfigNumber;

                case 1:
                    return (byte)CType;

                case 2:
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
                    return (byte)KeyType;
                    
                case 9:
                    return Sector;

                case 10:
                    return Block;

                case 11:
                    return OutputLength;
                    
                case 12:
                    return CardType;

                case 13:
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

                // Each block takes four positions in the order start, end, length and format, so
                // Block2 begins at 26 and Block4 at 34.
                case 22:
                    return Block1.Start;

                case 23:
                    return Block1.End;

                case 24:
                    return Block1.Length;

                case 25:
                    return (byte)Block1.Format;

                case 26:
                    return Block2.Start;

                case 27:
                    return Block2.End;

                case 28:
                    return Block2.Length;

                case 29:
                    return (byte)Block2.Format;

                case 30:
                    return Block3.Start;

                case 31:
                    return Block3.End;

                case 32:
                    return Block3.Length;

                case 33:
                    return (byte)Block3.Format;

                case 34:
                    return Block4.Start;

                case 35:
                    return Block4.End;

                case 36:
                    return Block4.Length;

                case 37:
                    return (byte)Block4.Format;

                case 38:
                    return FullId;

                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                    // Position minus 39 gives the name index, so position 41 reads the third
                    // character. Past the end of the name the encoder returns 0, and an
                    // unsupported character throws.
                    return encoder.GetByteAtPos(_name, position - NAME_START_BYTE);

                default:
                    return 0;
            }
        }

        public override byte Type => (byte)ReportType.Cfg2Reg;
    }
}
