// Stand-in for the native capture engine: the error codes an engine error carries.
using System;

namespace WPFRecorderInteropTypes.EventArg
{
    /// <summary>
    /// The codes of an engine error, one per part of the engine; 0 means that part has no error.
    /// </summary>
    public class SDKErrorEventArgs : EventArgs
    {
        public SDKErrorEventArgs(int recorderErrorCode, int trecErrorCode, int webcamErrorCode)
        {
            RecorderErrorCode = recorderErrorCode;
            TrecErrorCode = trecErrorCode;
            WebcamErrorCode = webcamErrorCode;
        }

        /// <summary>
        /// The capture error code.
        /// </summary>
        public int RecorderErrorCode { get; }

        /// <summary>
        /// The recording file writer's error code.
        /// </summary>
        public int TrecErrorCode { get; }

        /// <summary>
        /// The webcam error code.
        /// </summary>
        public int WebcamErrorCode { get; }
    }
}
