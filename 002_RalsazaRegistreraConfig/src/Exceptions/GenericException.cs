/*
 * Serializable general-purpose exception with a message and an optional inner exception;
 * OldDeviceException builds on it. The GetObjectData override only forwards to the base and stores
 * no extra fields.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Exceptions
{
    [Serializable]
    public class GenericException : Exception
    {
        public GenericException(String message) : base(message) { }
        public GenericException(String message, Exception e) : base(message, e) { }
        protected GenericException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
