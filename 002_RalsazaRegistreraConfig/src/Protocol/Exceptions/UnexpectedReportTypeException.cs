/*
 * Serializable exception whose message is always ExceptionStrings.UnexcpectedReportType from the
 * Resources namespace. It adds no state, so the serialization constructor and GetObjectData simply
 * pass through to Exception.
 */
using System;
using System.Runtime.Serialization;
using Ralsaza.RegistreraConfig.Resources;

namespace Ralsaza.RegistreraConfig.Protocol.Exceptions
{
    [Serializable]
    public class UnexpectedReportTypeException : Exception
    {
        public UnexpectedReportTypeException() : base(ExceptionStrings.UnexcpectedReportType)
        {
        }

        protected UnexpectedReportTypeException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }   
    }
}
