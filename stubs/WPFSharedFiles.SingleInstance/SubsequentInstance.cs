// Replacement for the shared WPF helper library: keeping one running instance of an application.
using System;
using System.IO;
using System.Text;
using WPFSharedFiles.Logging;

namespace WPFSharedFiles.SingleInstance
{
    /// <summary>
    /// A later launch: passes its arguments to the running instance.
    /// </summary>
    public class SubsequentInstance
    {
        private const int ConnectTimeoutMilliseconds = 5000;

        private readonly IMutexNameProvider _mutexNameProvider;
        private readonly NamedPipeClientStreamFactory _pipeFactory;
        private readonly IErrorLogger _errorLogger;
        private readonly ISingleInstanceDialogDisplayer _dialogDisplayer;

        public SubsequentInstance(IMutexNameProvider mutexNameProvider, NamedPipeClientStreamFactory pipeFactory,
            IErrorLogger errorLogger, ISingleInstanceDialogDisplayer dialogDisplayer)
        {
            _mutexNameProvider = mutexNameProvider ?? throw new ArgumentNullException(nameof(mutexNameProvider));
            _pipeFactory = pipeFactory ?? throw new ArgumentNullException(nameof(pipeFactory));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
        }

        /// <summary>
        /// Sends the arguments as a count and length-prefixed UTF-8 strings, waiting until they are
        /// read; on failure logs it and tells the user.
        /// </summary>
        public void PassArgsToFirstInstance(string[] args)
        {
            try
            {
                using (var pipe = _pipeFactory.Create(SingleInstancePipeName.Get(_mutexNameProvider)))
                {
                    pipe.Connect(ConnectTimeoutMilliseconds);
                    using (var writer = new BinaryWriter(pipe, Encoding.UTF8, true))
                    {
                        writer.Write(args.Length);
                        foreach (var arg in args)
                        {
                            writer.Write(arg);
                        }
                    }

                    if (OperatingSystem.IsWindows())
                    {
                        // Returns once the running instance has read everything.
                        pipe.WaitForPipeDrain();
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is TimeoutException || e is UnauthorizedAccessException)
            {
                _errorLogger.LogException(e);
                _dialogDisplayer.ShowUnableToCommunicateWithFirstInstanceMessage();
            }
        }
    }
}
