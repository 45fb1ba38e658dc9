/*
 * NAK exception carrying the fixed ExceptionStrings.InvalidReportType message and no extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class InvalidReportTypeException : NakException
    {
        public InvalidReportTypeException() : base(ExceptionStrings.InvalidReportType)
        {
        }
    }
}
