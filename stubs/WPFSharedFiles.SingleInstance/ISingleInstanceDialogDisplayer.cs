// Replacement for the shared WPF helper library: keeping one running instance of an application.
namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// Tells the user about single-instance problems.
    /// </summary>
    public interface ISingleInstanceDialogDisplayer
    {
        /// <summary>
        /// Shown when a later launch cannot pass its arguments to the running instance.
        /// </summary>
        void ShowUnableToCommunicateWithFirstInstanceMessage();
    }
}
