/*
 * Abstract base for the NAK exceptions. Each subclass here passes one fixed ExceptionStrings
 * message to it. It adds no fields, so the serialization constructor and GetObjectData only defer
 * to Exception.
 */
using System;
using System.Runtime.Serialization;
using Ralsaza.RegistreraConfig.Protocol;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions
{
    [Serializable]
    public abstract class NakException : Exception
    {
        protected NakException(string message) : base(message)
        {
        }

        protected NakException(SerializationInfo info, StreamingContext context) : base(info, context) {}
        
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
  }
    }
}
