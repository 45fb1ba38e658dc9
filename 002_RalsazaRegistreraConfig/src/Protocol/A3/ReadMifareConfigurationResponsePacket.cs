/*
 * Turns a received MIFARE configuration reply into the MifareConfiguration properties this class
 * inherits. The constructor checks the length and reads the type byte, then fills only the fields
 * that type uses: key type and the four block descriptors for Sector and Mad, sector and block for
 * Sector, reversed order for UId and DOORMANDF, and application code, function cluster and block
 * for Mad. Output length, the hexadecimal flag and the name are read for every type.
 */
using System;
using System.Text;
using Ralsaza.RegistreraConfig.Version.A3;

namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class ReadMifareConfigurationResponsePacket : MifareConfiguration
    {
        private const int ApplicationCodeByte = 13;

        private const int Block1StartByte = 21;
        private const int Block2StartByte = 25;
        private const int Block3StartByte = 29;
        private const int Block4StartByte = 33;
        private const int BlockByte = 9;

        private const int EndOffset = 1;
        private const int FlagByte = 12;
        private const int FormatOffset = 3;
        private const int FunctionClusterByte = 14;
        private const int KeyTypeByte = 7;
        private const int LengthOffset = 2;
        /// <summary>
        /// 47 bytes reach index 46, the last name byte, so every fixed index read below stays in
        /// range.
        /// </summary>
        private const int MinPacketSize = 47;
        private const int NameEndByte = 46;
        private const int NameStartByte = 37;
        private const int OutputLengthByte = 10;
        private const int SectorByte = 8;
        private const int StartOffset = 0;
        private const int TypeByte = 0;

        public ReadMifareConfigurationResponsePacket(byte[] data)
        {
            if (data.Length < MinPacketSize)
            {
                throw new ArgumentException("Data array in ReadMifareConfigurationResponsePacket must be at least " +
                                            MinPacketSize + " bytes. Size is " + data.Length);
            }

            // The cast does not check the value. An unknown type matches none of the branches
            // below, so only the shared fields get set.
            CType = (ConfigType) data[TypeByte];
            HexadecimalOutput = (data[FlagByte] & (byte)Base.Options.HexadecimalOutput) != 0;

            if ((CType == ConfigType.Sector) || (CType == ConfigType.Mad))
            {
                KeyType = (KeyType) data[KeyTypeByte];

                ExtractBlockData(data, Block1, Block1StartByte);
                ExtractBlockData(data, Block2, Block2StartByte);
                ExtractBlockData(data, Block3, Block3StartByte);
                ExtractBlockData(data, Block4, Block4StartByte);
            }
            
            if (CType == ConfigType.Sector)
            {
                Sector = data[SectorByte];
                Block = data[BlockByte];
            }

            OutputLength = data[OutputLengthByte];

            if (CType == ConfigType.UId)
            {
                ReversedOrder = (data[FlagByte] & (byte)Base.Options.ReversedOrder) != 0;
            }
            if (CType == ConfigType.DOORMANDF)
            {
                ReversedOrder = (data[FlagByte] & (byte)Base.Options.ReversedOrder) != 0;
            }
            if (CType == ConfigType.Mad)
            {
                ApplicationCode = data[ApplicationCodeByte];
                FunctionCluster = data[FunctionClusterByte];
                Block = data[BlockByte];
            }

            Name = ExtractName(data, NameStartByte, NameEndByte);
        }

        /// <summary>
        /// Reads four consecutive bytes as start, end, length and format. For Block2 at 25, that is
        /// bytes 25 to 28.
        /// </summary>
        private static void ExtractBlockData(byte[] data, DataBlock block, int blockStartIndex)
        {
            block.Start = data[blockStartIndex];
            block.End = data[blockStartIndex + EndOffset];
            block.Length = data[blockStartIndex + LengthOffset];
            block.Format = (BlockFormat)data[blockStartIndex + FormatOffset];
        }

        private string ExtractName(byte[] data, int nameStartByte, int nameStopByte)
        {
            var encoder = new StringEncoder();
            var name = new StringBuilder();

            // Stops at the first zero byte or after byte 46, then trims the result. If byte 39 is
            // zero, only bytes 37 and 38 become characters. A name that fills all ten bytes needs
            // no terminator.
            for (var x = nameStartByte; (x <= nameStopByte) && (data[x] != 0); x++)
            {
                name.Append(encoder.GetCharFromByte(data[x]));
            }

            return name.ToString().Trim();
        }
    }
}
