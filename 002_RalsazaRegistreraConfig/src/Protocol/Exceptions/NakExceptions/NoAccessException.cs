/*
 * NAK exception with the fixed ExceptionStrings.NoAccess message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class NoAccessException : NakException
    {
        public NoAccessException():base(ExceptionStrings.NoAccess)
        {
        }
    }
}
