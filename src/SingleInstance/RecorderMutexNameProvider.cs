/*
 * Gives the single-instance layer the recorder's mutex name, taken unchanged from a shared edition
 * constant.
 */
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// Base Mutex name provider
    /// </summary>
    public class RecorderMutexNameProvider : IMutexNameProvider
    {
        public string GetMutexName()
        {
            return EditionConstantsCS.ProductSingleInstanceMutexes.WPFRECORDER_INSTANCE_MUTEX;
        }
    }
}
