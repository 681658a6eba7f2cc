using System;
using System.Threading;
using WPFSharedFiles.Logging;
using WPFSharedFiles.SingleInstance;

namespace CamtasiaRecorder.SingleInstance
{
    /// <summary>
    /// A Single Instance Mutex for the Recorder
    /// NOTE: We do not currently (8/2/18) have a use case where a user is able to create multiple instances
    /// of the recorder. However, we are likely to do so in the future.
    /// </summary>
    public class RecorderSingleInstance : IDisposable
    {
        private Mutex _mutex;

        /// <summary>
        /// Guarantee this is the first instance of the Recorder or exit the application via
        /// Environment.Exit()
        /// </summary>
        /// <param name="args"></param>
        public void EnsureIsFirstInstanceOrExit(string[] args)
        {
            var mutexNameProvider = new RecorderMutexNameProvider();

            // Taking initial ownership means the first process holds the mutex until Dispose
            // releases it.
            _mutex = new Mutex(true, mutexNameProvider.GetMutexName(), out var createdNew);

            // If another instance of the recorder is open do nothing; just exit.
            if (!createdNew)
            {
                // Cleared so Dispose does not release a mutex this process never owned.
                _mutex = null;
                var errorLogger = new ErrorLogger();
                var dialogDisplayer = new RecorderSingleInstanceDialogDisplayer(new Dialogs.RecorderDialogDisplayer());
                var subsequentInstance = new SubsequentInstance(mutexNameProvider, new NamedPipeClientStreamFactory(), errorLogger, dialogDisplayer);
                // Sends this launch's arguments to the running copy, then ends the process. Code
                // after this call never runs in a second instance.
                subsequentInstance.PassArgsToFirstInstance(args);

                Environment.Exit(0);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ReleaseMutex must run on the thread that created the mutex in
                // EnsureIsFirstInstanceOrExit, or it throws.
                _mutex?.ReleaseMutex();
                _mutex?.Close();
            }
        }
    }
}
