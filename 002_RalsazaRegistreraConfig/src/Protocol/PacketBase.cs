/*
 * Common framing for outgoing packets. A subclass supplies its report type and a byte for each
 * payload position, and CreateByteArray turns them into one 64-byte buffer.
 */
using System;

namespace Ralsaza.RegistreraConfig.Protocol
{
    abstract class PacketBase
    {
        #region Constants

        const Int32 ChecksumBeforeLastByte = 0xFF00;
        const Int32 ChecksumBitShift = 8;
        const Int32 ChecksumLastByte = 0xFF;
        const Int32 CheckSumSize = 2;
        const Int32 OutPutBufferSize = 64;
        const int ReportTypeSize = 1;

        #endregion Constants

        public abstract byte Type
        {
            get;
        }

        #region Abstract Methods

        protected abstract byte GetByte(Int32 position);

        #endregion Abstract Methods

        public byte[] CreateByteArray()
        {
            var buf = new Byte[OutPutBufferSize];
            
            buf[0] = Type;
            // The checksum is the plain sum of the type byte and the 61 payload bytes, stored high
            // byte then low byte in the last two positions. The largest sum, 62 × 255 = 15810,
            // fits in Int16.
            var cs = (Int16) buf[0];

            for (var i = 1; i < (buf.Length - CheckSumSize); i++)
            {
                buf[i] = GetByte(i - 1);
                cs += buf[i];
            }

            buf[OutPutBufferSize - CheckSumSize] = (Byte) ((cs & ChecksumBeforeLastByte) >> ChecksumBitShift); 
            buf[OutPutBufferSize - 1] = (Byte) (cs & ChecksumLastByte); 

            return buf;
        }
    }
}
