// Stand-in for the region selection library: options of the selection overlay.
namespace Selection.UI
{
    /// <summary>
    /// Options of the selection overlay. The stand-in overlay has no magnifier or help, so it
    /// shows none whatever these say.
    /// </summary>
    public class SelectionWindowSettings
    {
        /// <summary>
        /// Whether the user may turn the magnifier on.
        /// </summary>
        public bool IsMagnifierAllowed { get; set; }

        /// <summary>
        /// Whether the magnifier starts on.
        /// </summary>
        public bool IsMagnifierEnabled { get; set; }

        /// <summary>
        /// Whether help text may be shown.
        /// </summary>
        public bool IsHelpAllowed { get; set; }
    }
}
