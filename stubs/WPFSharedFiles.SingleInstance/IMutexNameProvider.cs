// Replacement for the shared WPF helper library: keeping one running instance of an application.
namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// Names the mutex that all launches of the application compete for.
    /// </summary>
    public interface IMutexNameProvider
    {
        string GetMutexName();
    }
}
