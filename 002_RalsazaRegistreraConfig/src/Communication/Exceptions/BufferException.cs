/*
 * Thrown by AtUsbHid.WriteData for an oversized buffer or a failed write.
 */
namespace Ralsaza.RegistreraConfig.Communication.Exceptions
{
    internal class BufferException : CommunicationException
    {
        public BufferException(string message) : base(message) { }
    }
}
