/*
 * NAK exception with the fixed ExceptionStrings.Timeout message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class TimeoutResponseException : NakException
    {
        public TimeoutResponseException() : base(ExceptionStrings.Timeout)
        {
        }
    }
}
