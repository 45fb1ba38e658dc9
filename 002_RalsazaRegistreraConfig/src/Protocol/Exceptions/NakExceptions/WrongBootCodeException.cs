/*
 * NAK exception with the fixed ExceptionStrings.WrongBootCode message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class WrongBootCodeException : NakException
    {
        public WrongBootCodeException():base(ExceptionStrings.WrongBootCode)
        {
        }
    }
}
