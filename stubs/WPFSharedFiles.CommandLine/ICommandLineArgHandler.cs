// Replacement for the shared WPF helper library: handing command-line arguments to the application.
namespace WPFSharedFiles.CommandLine
{
    /// <summary>
    /// Acts on command-line arguments, including those passed on by a later launch.
    /// </summary>
    public interface ICommandLineArgHandler
    {
        void HandleArgs(string[] args);
    }
}
