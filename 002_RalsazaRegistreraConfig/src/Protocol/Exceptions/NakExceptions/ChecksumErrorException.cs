/*
 * NAK exception with the fixed ExceptionStrings.CheckSumError message and no extra state.
 */
namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class ChecksumErrorException : NakException
    {
    
        public ChecksumErrorException() : base(ExceptionStrings.CheckSumError)
        {
        }
    }
}
