/*
 * Thrown by AtUsbHid when the driver's last error is 0xE0000002.
 */
namespace Ralsaza.RegistreraConfig.Communication.Exceptions
{
    internal class NoCapabilityException : CommunicationException
    {
        public NoCapabilityException()
            : base(ExceptionStrings.NoCapabilities)
        {
        }
    }
}
