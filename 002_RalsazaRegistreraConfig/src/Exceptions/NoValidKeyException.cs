/*
 * Serializable exception carrying only a message. It derives from Exception rather than
 * GenericException, so a catch for GenericException misses it; GetObjectData just forwards.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Exceptions
{
    [Serializable]
    public class NoValidKeyException : Exception
    {
        public NoValidKeyException(string message) : base(message) { }
        protected NoValidKeyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
