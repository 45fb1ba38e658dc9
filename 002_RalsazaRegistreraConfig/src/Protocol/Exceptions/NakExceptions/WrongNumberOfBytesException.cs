/*
 * NAK exception carrying the fixed ExceptionStrings.WrongNumberOfBytes message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class WrongNumberOfBytesException : NakException
    {
        public WrongNumberOfBytesException() : base(ExceptionStrings.WrongNumberOfBytes)
        {
        }
    }
}
