/*
 * Abstract serializable base for device-transport failures. BufferException,
 * DeviceNotFoundException, NoCapabilityException and the local TimeoutException derive from it, so
 * one catch covers all four. GetObjectData only forwards to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Communication.Exceptions
{
    /// <summary>
    /// Registrera communication exception base class
    /// </summary>
    [Serializable]
    public abstract class CommunicationException : Exception
    {

        protected CommunicationException(String message) : base(message){}

        protected CommunicationException(SerializationInfo info, StreamingContext context): base(info,context){}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
