/*
 * Starts the external editor on a saved recording. When the exit-on-stop option is set, it then
 * publishes CloseRecorderEvent so the recorder closes. The editor path comes from
 * IEditorPathProvider, which reads the local machine registry, and the process is started through
 * IProcessWrapper.
 */
using System;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using EditionConstantsCS;
using Microsoft.Win32;
using NeverTranslateNS;
using Prism.Events;
using WPFSharedFiles;
using WPFSharedFiles.Logging;

namespace CamtasiaRecorder.FileManager
{
    public class EditorLauncher : IEditorLauncher
    {
        private readonly IEditorPathProvider _editorPathProvider;
        private readonly IProcessWrapper _processWrapper;
        private readonly IEventAggregator _eventAggregator;
        private readonly RecorderOptions _recorderOptions;
        private readonly IErrorLogger _errorLogger;

        public EditorLauncher(IEditorPathProvider editorPathProvider, IProcessWrapper processWrapper, IEventAggregator eventAggregator, RecorderOptions recorderOptions, IErrorLogger errorLogger)
        {
            _editorPathProvider = editorPathProvider ?? throw new ArgumentNullException(nameof(editorPathProvider));
            _processWrapper = processWrapper ?? throw new ArgumentNullException(nameof(processWrapper));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public void LaunchEditor(string filePath)
        {
            try
            {
                var editorPath = _editorPathProvider.EditorExePath(new RegistryKeyWrapper(Registry.LocalMachine));
                // The arguments are the fixed switches followed by the quoted path, so a path with
                // spaces such as C:\My Videos\Rec.trec becomes /r /e "C:\My Videos\Rec.trec".
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    FileName = editorPath,
                    Arguments = NeverTranslateClass.NeverTranslate("/r /e ") + NeverTranslateClass.NeverTranslate("\"") + filePath +
                                NeverTranslateClass.NeverTranslate("\"")
                };

                _processWrapper.Start(startInfo);
            }
            catch (SystemException e)
            {
                // A launch failure is only logged. Returning here skips the close check, so the
                // recorder stays open when the editor could not be started.
                _errorLogger.LogException(e);
                return;
            }

            CloseRecorderIfRequired();
        }

        /// <summary>
        /// Reads the option at call time, so a change made after construction takes effect on the
        /// next launch.
        /// </summary>
        private void CloseRecorderIfRequired()
        {
            var result = _recorderOptions.Get<bool>(OptionIds.ExitRecorderOnStop).Value;
            if (result)
            {
                _eventAggregator.GetEvent<CloseRecorderEvent>().Publish();
            }
        }
    }
}
