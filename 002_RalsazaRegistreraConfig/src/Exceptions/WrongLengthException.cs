/*
 * Message-only serializable exception on System.Exception, so neither GenericException nor
 * CommunicationException catches it; the GetObjectData override adds no fields.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Exceptions
{
    [Serializable()]
    public class WrongLengthException : System.Exception
    {
        public WrongLengthException(string message) : base (message) {}
        protected WrongLengthException(SerializationInfo info, StreamingContext context) : base (info, context) {}

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

    }
}
