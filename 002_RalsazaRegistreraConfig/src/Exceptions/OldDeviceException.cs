/*
 * GenericException subtype thrown by RegistreraCommunicator's USB scan on finding an older device;
 * the parameterless constructor leaves the message empty.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Exceptions
{
    [Serializable]
    public class OldDeviceException : GenericException
    {
        public OldDeviceException() : base(String.Empty) { }
        public OldDeviceException(String message) : base(message) { }
        public OldDeviceException(String message, Exception e) : base(message, e) { }
        protected OldDeviceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
