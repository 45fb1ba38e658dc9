/*
 * Thrown by AtUsbHid when the driver's last error is 0xE0000001.
 */
namespace Ralsaza.RegistreraConfig.Communication.Exceptions
{
    internal class DeviceNotFoundException : CommunicationException
    {
        public DeviceNotFoundException()
            : base(ExceptionStrings.DeviceNotFound)
        {
        }
    }
}
