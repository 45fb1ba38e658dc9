/*
 * NAK exception raised with the fixed ExceptionStrings.InvalidConfigurationData message and no
 * extra state.
 */
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    class InvalidConfigurationDataException : NakException
    {
        public InvalidConfigurationDataException() : base(ExceptionStrings.InvalidConfigurationData)
        {
        }
    }
}
