/*
 * Serializable message-only exception derived straight from System.Exception, which puts it
 * outside both the GenericException and CommunicationException families. GetObjectData adds
 * nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Ralsaza.RegistreraConfig.Exceptions
{

    [Serializable()]
    public class SectorZeroReservedException : System.Exception
    {
        public SectorZeroReservedException(string message) : base(message) { }
        protected SectorZeroReservedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
