// Stand-in for the native capture engine: a new audio level for a meter.
using System;

namespace WPFRecorderInteropTypes.EventArg
{
    /// <summary>
    /// The current level of an audio stream.
    /// </summary>
    public class VolumeUpdatedArgs : EventArgs
    {
        public VolumeUpdatedArgs(int volume)
        {
            Volume = volume;
        }

        /// <summary>
        /// The level, from 0 to the engine's maximum volume level.
        /// </summary>
        public int Volume { get; }
    }
}
