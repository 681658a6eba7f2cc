/*
 * Signals that a crashed recording could not be recovered; CrashRecoveryManager catches it and
 * prompts the user again.
 */
using System;
using System.Runtime.Serialization;

namespace CamtasiaRecorder.FileManager
{
    [Serializable]
    public class RecoveryFailedException : Exception
    {
        public RecoveryFailedException()
        {
        }

        public RecoveryFailedException(string message) : base(message)
        {
        }

        public RecoveryFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor used with [Serializable] to rebuild the exception from
        /// serialized data.
        /// </summary>
        protected RecoveryFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
