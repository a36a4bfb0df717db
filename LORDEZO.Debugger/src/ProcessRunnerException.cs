/*
 * Defines an application exception type with the usual constructors, including the protected
 * serialization constructor that lets a serialized instance be rebuilt.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace LORDEZO.Debugger
{
    [Serializable()]
    public class ProcessRunnerException : ApplicationException
    {
        public ProcessRunnerException() { }
        public ProcessRunnerException(string message) : base(message) { }
        public ProcessRunnerException(string message, Exception innerException) : base(message, innerException) { }
        protected ProcessRunnerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
