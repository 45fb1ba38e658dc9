using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    /// <summary>
    /// Raised when the reader rejects a parameter.
    /// </summary>
    class WrongInparamterException : NakException
    {
        public WrongInparamterException() : base(ExceptionStrings.WrongInparameter)
        {
        }
    }
}
