/*
 * NAK exception with the fixed ExceptionStrings.UnknownNACK message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class UnknownNackException : NakException
    {
        public UnknownNackException() : base(ExceptionStrings.UnknownNACK)
        {
        }
    }
}
