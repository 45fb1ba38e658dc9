/*
 * Builds the A6 packet that carries one Mifare configuration to the reader. The base constructor
 * copies and validates the common settings, and this class adds three A6-only bytes taken from the
 * configuration. GetByte repeats the base payload layout for positions 0 to 48 and appends those
 * three bytes at positions 49 to 51. Any change to the shared layout therefore has to be made both
 * in the base and in this override.
 */
using Ralsaza.RegistreraConfig.Version.A6;

namespace Ralsaza.RegistreraConfig.Protocol.A6
{
    internal class Configuration2RegPacket : Base.Configuration2RegPacket
    {
        /// <summary>
        /// The number is cast to a byte here and back to ConfigNumber in the base, so it travels as
        /// its underlying value. The base constructor runs first and can throw for an invalid key
        /// before the A6 bytes are ever copied.
        /// </summary>
        public Configuration2RegPacket(
            MifareConfigurationNumber number,
            IMifareConfigurationA6 configuration) :
            base((byte)number, configuration)
        {
            FunctionModeChange = configuration.FunctionModeChange;
            ConfigurationMode = configuration.ConfigurationMode;
            EmMfConfig = configuration.EmMfConfig;


        }

        public byte FunctionModeChange { get; set; }

        public byte ConfigurationMode { get; set; }

        public byte EmMfConfig { get; set; }

        /// <summary>
        /// Returns the payload byte at a zero-based position. A name position becomes a character
        /// index by subtracting 39, so position 39 is the first character and position 48 the
        /// tenth. A shorter name yields 0 at the remaining name positions, and anything past 51
        /// also reads as 0.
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
                    // A name character other than A to Z, a digit or a space makes the encoder
                    // throw here.
                    return encoder.GetByteAtPos(_name, position - NAME_START_BYTE);

                case 49:
                    // The three A6 bytes follow directly after the ten name bytes.
                    return FunctionModeChange;

                case 50:
                    return ConfigurationMode;

                case 51:
                    return EmMfConfig;

                default:
                    return 0;
            }
        }
        

    }
}
