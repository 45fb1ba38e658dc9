/*
 * Turns a raw B1 Mifare configuration response into a MifareConfiguration object. The constructor
 * checks the length and reads the type byte first. It then fills only the fields that belong to
 * that type from fixed offsets, including five data blocks and a name of up to fifteen bytes.
 * These read offsets differ from the positions used when a configuration is sent, so the two
 * layouts must be kept apart.
 */
using System;
using System.Text;
using Ralsaza.RegistreraConfig.Version.B1;

namespace Ralsaza.RegistreraConfig.Protocol.B1
{
    internal class ReadMifareConfigurationResponsePacket : MifareConfiguration
    {
        private const int ApplicationCodeByte = 13;
        private const int Block1StartByte = 21;
        private const int Block2StartByte = 25;
        private const int Block3StartByte = 29;
        private const int Block4StartByte = 33;
        private const int Block5StartByte = 34;
        private const int BlockByte = 9;
        private const int EndOffset = 1;
        private const int FlagByte = 12;
        private const int FormatOffset = 3;
        private const int FullIdStartByte = 37;
        private const int FunctionClusterByte = 14;
        private const int KeyTypeByte = 7;
        private const int LengthOffset = 2;
        private const int MinPacketSize = 53;
        private const int NameEndByte = 52;
        private const int NameStartByte = 38;
        private const int OutputLengthByte = 10;
        private const int SectorByte = 8;
        private const int StartOffset = 0;
        private const int TypeByte = 0;

        /// <summary>
        /// Throws ArgumentException when fewer than 53 bytes arrive, which keeps every fixed offset
        /// up to the last name byte at 52 in range.
        /// </summary>
        public ReadMifareConfigurationResponsePacket(byte[] data)
        {
            if (data.Length < MinPacketSize)
            {
                throw new ArgumentException($"Data array in {nameof(ReadMifareConfigurationResponsePacket)} must be at least {MinPacketSize} bytes. Size is {data.Length}");
            }

            CType = (ConfigType)data[TypeByte];
            // Flag byte 12 is a bit field; hexadecimal output is read from it for every
            // configuration type.
            HexadecimalOutput = (data[FlagByte] & (byte)Base.Options.HexadecimalOutput) != 0;

            // Key type and all five data blocks are read only for Sector and Mad configurations;
            // for other types they are not assigned here.
            if (CType == ConfigType.Sector || CType == ConfigType.Mad)
            {
                KeyType = (KeyType)data[KeyTypeByte];

                ExtractBlockData(data, Block1, Block1StartByte);
                ExtractBlockData(data, Block2, Block2StartByte);
                ExtractBlockData(data, Block3, Block3StartByte);
                ExtractBlockData(data, Block4, Block4StartByte);
                ExtractBlockData(data, Block5, Block5StartByte);
            }

            if (CType == ConfigType.Sector)
            {
                Sector = data[SectorByte];
                Block = data[BlockByte];
            }

            OutputLength = data[OutputLengthByte];

            // Reversed order is read from flag byte 12 only for UId and DOORMANDF configurations.
            if (CType == ConfigType.UId)
            {
                ReversedOrder = (data[FlagByte] & (byte)Base.Options.ReversedOrder) != 0;
            }

            if(CType == ConfigType.DOORMANDF)
            {
                ReversedOrder = (data[FlagByte] & (byte)Base.Options.ReversedOrder) != 0;
            }

            if (CType == ConfigType.Mad)
            {
                ApplicationCode = data[ApplicationCodeByte];
                FunctionCluster = data[FunctionClusterByte];
                // Mad reads its block number from the same byte 9 that Sector uses.
                Block = data[BlockByte];
            }

            FullId = data[FullIdStartByte];

            Name = ExtractName(data, NameStartByte, NameEndByte);
        }

        /// <summary>
        /// Copies four consecutive bytes into a block as start, end, length and format; for Block1
        /// at 21 these are bytes 21, 22, 23 and 24.
        /// </summary>
        private static void ExtractBlockData(byte[] data, DataBlock block, int blockStartIndex)
        {
            block.Start = data[blockStartIndex];
            block.End = data[blockStartIndex + EndOffset];
            block.Length = data[blockStartIndex + LengthOffset];
            block.Format = (BlockFormat)data[blockStartIndex + FormatOffset];
        }

        /// <summary>
        /// Decodes the name from byte 38 through 52, stops early at the first zero byte and trims
        /// surrounding spaces. For example, bytes 5, 30, 44, 0 decode to "B1 " and come back as
        /// "B1".
        /// </summary>
        private string ExtractName(byte[] data, int nameStartByte, int nameStopByte)
        {
            StringEncoder encoder = new StringEncoder();
            StringBuilder name = new StringBuilder();
            int x = nameStartByte;

            while (x <= nameStopByte && data[x] != 0)
            {
                name.Append(encoder.GetCharFromByte(data[x]));
                x++;
            }

            return name.ToString().Trim();
        }
    }
}
