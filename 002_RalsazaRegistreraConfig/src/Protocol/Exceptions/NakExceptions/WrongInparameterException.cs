/*
 * NAK exception carrying the fixed ExceptionStrings.WrongInparameter message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class WrongInparameterException : NakException
    {
        public WrongInparameterException() : base(ExceptionStrings.WrongInparameter)
        {
        }
    }
}
