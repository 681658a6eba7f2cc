// Replacement for the shared WPF helper library: keeping one running instance of an application.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.Logging;

namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// The running instance: receives the arguments of later launches over a named pipe.
    /// </summary>
    public class FirstInstance
    {
        private readonly IMutexNameProvider _mutexNameProvider;
        private readonly ICommandLineArgHandler _commandLineArgHandler;
        private readonly IErrorLogger _errorLogger;

        public FirstInstance(IMutexNameProvider mutexNameProvider, ICommandLineArgHandler commandLineArgHandler, IErrorLogger errorLogger)
        {
            _mutexNameProvider = mutexNameProvider ?? throw new ArgumentNullException(nameof(mutexNameProvider));
            _commandLineArgHandler = commandLineArgHandler ?? throw new ArgumentNullException(nameof(commandLineArgHandler));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Starts a background thread that hands each later launch's arguments to the handler,
        /// on the calling thread's synchronization context (the UI thread's, called from WPF) when
        /// there is one.
        /// </summary>
        public void ListenForOtherInstances()
        {
            var pipeName = SingleInstancePipeName.Get(_mutexNameProvider);
            var context = SynchronizationContext.Current;
            new Thread(() => Listen(pipeName, context)) { IsBackground = true, Name = "SingleInstanceListener" }.Start();
        }

        private void Listen(string pipeName, SynchronizationContext context)
        {
            try
            {
                while (true)
                {
                    using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1))
                    {
                        server.WaitForConnection();
                        string[] args;
                        try
                        {
                            args = ReadArgs(server);
                        }
                        catch (IOException e)
                        {
                            // A launch that broke off mid-message is skipped.
                            _errorLogger.LogException(e);
                            continue;
                        }

                        if (context == null)
                        {
                            _commandLineArgHandler.HandleArgs(args);
                        }
                        else
                        {
                            context.Post(state => _commandLineArgHandler.HandleArgs(args), null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The pipe could not be made or the handler failed: later launches are no longer heard.
                _errorLogger.LogException(e);
            }
        }

        /// <summary>
        /// Reads a count, then that many length-prefixed UTF-8 strings.
        /// </summary>
        private static string[] ReadArgs(Stream stream)
        {
            using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
            {
                var args = new string[reader.ReadInt32()];
                for (var i = 0; i < args.Length; i++)
                {
                    args[i] = reader.ReadString();
                }

                return args;
            }
        }
    }
}
