namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// Results from RegionCustomSelectionPopup
    /// </summary>
    public class RegionCustomSelectionResult
    {
        /// <summary>
        /// True if the user clicked the Fullscreen button
        /// </summary>
        public bool IsFullscreen { get; set; }

        /// <summary>
        /// True if the user clicked the Window button
        /// </summary>
        public bool IsWindow { get; set; }

        /// <summary>
        /// True if the user canceled the selection
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// The rectangle the user defined.
        /// </summary>
        /// <remarks>
        /// This is an Rect, using the Left, Top, Right, Bottom properties. Rect provides functionality
        /// such as Left+Width that we don't necessarily set.
        /// </remarks>
        public System.Windows.Rect Selection { get; set; }
    }
}
