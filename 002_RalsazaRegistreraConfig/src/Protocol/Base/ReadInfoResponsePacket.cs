/*
 * Parses the reader's info response: firmware version at byte 0, then EM, Mifare, radio and
 * line-ending settings at bytes 1 to 4.
 */
using System;

namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class ReadInfoResponsePacket
    {
        private const int firmwareByte = 0;
        private const int emByte = 1;
        private const int mifareByte = 2;
        private const int radioByte = 3;
        private const int lineEndingByte = 4;

        private readonly byte _firmwareVersion;
        private byte _emConfiguration;
        private byte _lineEndingMode;
        private byte _mifareConfiguration;
        private byte _radioActive;

        public ReadInfoResponsePacket(byte[] data)
        {
            // The firmware byte is read before the length check runs, so an empty array fails here
            // with an index error rather than with ArgumentException.
            _firmwareVersion = data[firmwareByte];
            // ReadInfo uses the virtual MinPacketSize, so a derived override that returns a
            // constant already takes effect during base construction. The A6 and B1 versions raise
            // the minimum to 6 this way.
            ReadInfo(data);
        }

        public virtual int MinPacketSize { get; } = 5;

        public byte EmConfiguration => _emConfiguration;

        public byte FirmwareVersion => _firmwareVersion;

        public byte LineEndingMode => _lineEndingMode;

        public byte MifareConfiguration => _mifareConfiguration;

        public byte RadioActive => _radioActive;

        private void ReadInfo(byte[] data)
        {
            if (data.Length < MinPacketSize)
            {
                throw new ArgumentException($"Data array in {nameof(ReadInfoResponsePacket)} must be at least {MinPacketSize} bytes. Size is {data.Length}");
            }

            _emConfiguration = data[emByte];
            _mifareConfiguration = data[mifareByte];
            _lineEndingMode = data[lineEndingByte];
            _radioActive = data[radioByte];
        }
    }
}
