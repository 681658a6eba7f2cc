// Replacement for the shared WPF helper library: keeping one running instance of an application.
using System.IO.Pipes;

namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// Creates the client end of a local named pipe for writing.
    /// </summary>
    public class NamedPipeClientStreamFactory
    {
        public NamedPipeClientStream Create(string pipeName)
        {
            return new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
        }
    }
}
