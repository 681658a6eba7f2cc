// Replacement for the shared edition constants library: names of the single-instance mutexes.
namespace EditionConstantsCS
{
    /// <summary>
    /// Names of the mutexes that keep one running instance per product.
    /// </summary>
    public static class ProductSingleInstanceMutexes
    {
        /// <summary>
        /// The recorder's single-instance mutex name.
        /// </summary>
        public const string WPFRECORDER_INSTANCE_MUTEX = "ObsaDexRecorderInstanceMutex";
    }
}
