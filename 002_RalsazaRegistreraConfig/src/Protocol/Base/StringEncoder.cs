/*
 * Converts between text and the reader's one-byte character codes: A to Z map to 4 to 29, 1 to 9
 * to 30 to 38, 0 to 39, and space to 44. Encoding throws on any other character, while decoding
 * turns any unknown byte into a space.
 */
using System;
using Ralsaza.RegistreraConfig.Exceptions;

namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    internal class StringEncoder
    {
        private const int A = 4;
        private const int ONE = 30;
        private const int SPACE = 44;
        private const int ZERO = 39;

        public byte GetByteAtPos(string str, int pos)
        {
            // Positions past the end give 0, which pads short names and stops the decoding loop in
            // the response parsers.
            if (str.Length <= pos)
            {
                return 0;
            }

            try
            {
                return GetByteCodedChar(str[pos]);
            }
            catch (Exception x)
            {
                // Wraps the failure together with the whole string, so the offending name shows in
                // the message.
                throw new GenericException(x.Message + " in string '" + str + "'");
            }
        }

        public byte GetByteCodedChar(char ch)
        {
            if (ch >= 'A' && ch <= 'Z')
            {
                return (byte)(ch - 'A' + A);
            }

            if (ch >= '1' && ch <= '9')
            {
                return (byte)(ch - '1' + ONE);
            }

            if (ch == '0')
            {
                return ZERO;
            }

            if (ch == ' ')
            {
                return SPACE;
            }

            throw new GenericException("Illegal charcter '" + ch + "'");
        }

        public char GetCharFromByte(byte by)
        {
            if (by >= A && by <= 29)
            {
                return (char)('A' + by - A);
            }

            if (by >= ONE && by <= 38)
            {
                return (char)('1' + by - ONE);
            }

            if (by == ZERO)
            {
                return '0';
            }

            return ' ';
        }
    }
}
