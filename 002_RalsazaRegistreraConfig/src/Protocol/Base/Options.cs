/*
 * Bit flags that combine; setting both gives 0x03.
 */
using System;

namespace Ralsaza.RegistreraConfig.Protocol.Base
{
    [Flags]
    internal enum Options : byte
    {
        ReversedOrder = 0x01,
        HexadecimalOutput = 0x02,
    }
}
