/*
 * Shares its name with System.TimeoutException, so callers importing both must qualify it.
 */
namespace Ralsaza.RegistreraConfig.Communication.Exceptions
{
    internal class TimeoutException : CommunicationException
    {
        public TimeoutException()
            : base(ExceptionStrings.Timeout)
        {
        }
    }
}
