/*
 * Serializable exception that carries a message from its caller, unlike the NAK exceptions with
 * their fixed texts. It adds no state, so GetObjectData only defers to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions
{
    [Serializable]
    public class NoValidKeyException : Exception
    {
        public NoValidKeyException(string message) : base(message)
        {
        }

        protected NoValidKeyException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
    }
}
